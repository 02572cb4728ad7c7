/*
 * Value type for an asset path split into directory, file name and extension. Parse splits a
 * string, and AsText joins the parts again, leaving out empty ones along with their separators.
 * Equals compares all three parts without regard to case, and IsEmpty is true only when every part
 * is null or empty.
 */
using System;
using System.IO;
using System.Text;

namespace GARDETOR.ResourceSystem.Schemes
{
    public class AssetPath : IEquatable<AssetPath>
    {
        /// <summary>
        /// Split with System.IO.Path; the extension is kept without its leading dot. For example,
        /// "ui/star.png" gives Directory "ui", FileName "star" and Extension "png".
        /// </summary>
        public static AssetPath Parse(string path)
        {
            // A null path gives null for all three parts; the ?. keeps TrimStart from running on a
            // null extension.
            AssetPath asset = new AssetPath
            {
                Directory = Path.GetDirectoryName(path),
                FileName = Path.GetFileNameWithoutExtension(path),
                Extension = Path.GetExtension(path)?.TrimStart('.')
            };

            return asset;
        }

        public string Directory { get; set; }
        public string FileName { get; set; }
        public string Extension { get; set; }

        public bool HasExtension
        {
            get { return !string.IsNullOrEmpty(Extension); }
        }

        public bool HasDirectory
        {
            get { return !string.IsNullOrEmpty(Directory); }
        }

        public AssetPath(string directory = null, string fileName = null, string extension = null)
        {
            Directory = directory;
            FileName = fileName;
            Extension = extension;
        }

        /// <summary>
        /// Each flag is ANDed with the presence of its part, so a missing part is skipped together
        /// with its separator. The slash goes only between directory and file name; the dot always
        /// precedes the extension. Example: Directory "ui", FileName "star", Extension "png" with
        /// tryExtension false gives "ui/star", and with FileName null gives "ui.png".
        /// </summary>
        public string AsText(bool tryDirectory = true, bool tryFile = true, bool tryExtension = true)
        {
            var stringBuilder = new StringBuilder();

            tryDirectory &= !string.IsNullOrEmpty(Directory);
            tryFile &= !string.IsNullOrEmpty(FileName);
            tryExtension &= !string.IsNullOrEmpty(Extension);

            if (tryDirectory)
            {
                stringBuilder.Append(Directory);
            }

            if (tryFile)
            {
                if (tryDirectory)
                {
                    stringBuilder.Append('/');
                }

                stringBuilder.Append(FileName);
            }

            if (tryExtension)
            {
                stringBuilder.Append('.');
                stringBuilder.Append(Extension);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// A null argument gives false. string.Equals treats null and empty as different, so a null
        /// Directory does not equal an empty one, although AsText and IsEmpty treat both as absent.
        /// </summary>
        public bool Equals(AssetPath assetPath)
        {
            if (assetPath == null)
            {
                return false;
            }

            if (!string.Equals(Directory, assetPath.Directory, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!string.Equals(FileName, assetPath.FileName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!string.Equals(Extension, assetPath.Extension, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return AsText();
        }

        /// <summary>
        /// Virtual so AssetUri can add its own fields to the check.
        /// </summary>
        public virtual bool IsEmpty()
        {
            if (!string.IsNullOrEmpty(Directory))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(FileName))
            {
                return false;
            }

            if (!string.IsNullOrEmpty(Extension))
            {
                return false;
            }

            return true;
        }
    }
}
