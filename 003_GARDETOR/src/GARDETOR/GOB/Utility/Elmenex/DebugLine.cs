using System.IO;
using System.Text;

namespace GARDETOR.GOB.Utility.Elmenex
{
    /// <summary>
    /// One line of an <see cref="IDebug"/> object's log text, indented by its depth.
    /// </summary>
    public class DebugLine
    {
        public readonly int Depth;
        public readonly string Text;

        public DebugLine(int depth, string text)
        {
            Depth = depth;
            Text = text;
        }

        /// <summary>
        /// Writes the line in UTF-8 through the buffer, or a larger array when it does not fit.
        /// </summary>
        public void Write(Stream stream, byte[] buffer)
        {
            string line = new string(' ', Depth * 2) + Text + "\n";
            int count = Encoding.UTF8.GetByteCount(line);
            byte[] bytes = count <= buffer.Length ? buffer : new byte[count];
            Encoding.UTF8.GetBytes(line, 0, line.Length, bytes, 0);
            stream.Write(bytes, 0, count);
        }
    }
}
