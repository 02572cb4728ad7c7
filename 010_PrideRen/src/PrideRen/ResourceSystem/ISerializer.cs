/*
 * Generic conversion between typed values and raw byte arrays.
 */
namespace PrideRen.ResourceSystem {
    public interface ISerializer {
        byte[] Serialize<T>( T data );
        T Deserialize<T>( byte[] data );
    }
}
