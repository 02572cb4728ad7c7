/*
 * Reading contract for a file: reads into a buffer slice, seeking, position, size and closing.
 */
namespace PrideRen.LoggerSpace {
    public interface IFileReader {
        int Read(byte[] buffer, int offset, int size);
        void Seek(long position);
        long Position();
        void Close();
        long Size();
    }
}
