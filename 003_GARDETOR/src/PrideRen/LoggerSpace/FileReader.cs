using System.IO;

namespace PrideRen.LoggerSpace
{
	//! Read file on client side.
	public sealed class FileReader : IFileReader
	{
		//! Stream for file
		private FileStream stream;

		//! Constructor
		//! Create stream from file directory
		public FileReader (string fileName)
		{
			stream = File.OpenRead(fileName);									
		}

		//! Get next chunk of data from file
		public int Read (byte[] buffer, int offset, int size)
		{
			// A non-positive size or a negative offset reads nothing and returns 0 without
			// touching the stream.
			if (size > 0 && offset >= 0) {
				return stream.Read(buffer, offset, size);
			} else {
				return 0; 
			}
		}

		//! Move the read cursor to a new position
		public void Seek (long position)
		{
			// Position is always measured from the start of the file.
			stream.Seek(position, SeekOrigin.Begin);
		}

		//! Get the current position of the read cursor
		public long Position ()
		{
			return stream.Position;
		}

		//! Close the stream
		public void Close ()
		{
			stream.Close();			
		}

		//! Get Size of opened file
		public long Size()
		{
			return stream.Length;
		}
	}
}
