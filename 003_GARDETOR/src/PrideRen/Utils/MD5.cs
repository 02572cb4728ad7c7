using System.Text;

namespace PrideRen.Utils
{
    public static class MD5
    {
        /// <summary>
        /// The MD5 sum of the text's UTF-8 bytes, in lower-case hex.
        /// </summary>
        public static string StringSum(string value)
        {
            byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(value));
            return System.Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
