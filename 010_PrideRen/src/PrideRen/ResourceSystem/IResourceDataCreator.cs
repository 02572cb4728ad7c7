/*
 * Builds a resource object from a raw byte array.
 */
namespace PrideRen.ResourceSystem {
    public interface IResourceDataCreator {
        object Create( byte[] data );
    }
}
