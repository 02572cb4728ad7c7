// Stand-in for the Unity engine's Texture and Texture2D: an image's size; LoadImage reads it from a
// PNG or JPEG header. Nothing is drawn.
namespace UnityEngine
{
    public partial class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes a PNG or JPEG image; false, and the texture unchanged, for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            // A valid header is enough here, even if the data after it is cut short or broken,
            // unlike Unity, which decodes the whole image and fails on corrupt data.
            if (!ReadPngSize(data, out w, out h) && !ReadJpegSize(data, out w, out h))
            {
                return false;
            }
            width = w;
            height = h;
            return true;
        }

        private static int BigEndian(byte[] data, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | data[offset + i];
            }
            return value;
        }

        private static bool ReadPngSize(byte[] data, out int w, out int h)
        {
            w = h = 0;
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G'
                || data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
            {
                return false;
            }
            w = BigEndian(data, 16, 4);
            h = BigEndian(data, 20, 4);
            return true;
        }

        private static bool ReadJpegSize(byte[] data, out int w, out int h)
        {
            w = h = 0;
            if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }
            int i = 2;
            while (i + 9 <= data.Length && data[i] == 0xFF)
            {
                byte marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = BigEndian(data, i + 5, 2);
                    w = BigEndian(data, i + 7, 2);
                    return true;
                }
                i += 2 + BigEndian(data, i + 2, 2);
            }
            return false;
        }
    }
}
