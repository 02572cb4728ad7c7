/*
 * Generic contract that converts a value of any type to bytes and back.
 */
namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface ISerializer
    {
        byte[] Serialize<T>(T data);
        T Deserialize<T>(byte[] data);
    }
}
