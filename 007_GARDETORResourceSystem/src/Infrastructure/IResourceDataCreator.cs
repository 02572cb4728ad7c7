/*
 * Contract that builds an object of unspecified type from raw byte data.
 */
namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface IResourceDataCreator
    { 
        object Create(byte[] data);
    }
}
