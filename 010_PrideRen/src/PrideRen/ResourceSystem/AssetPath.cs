/*
 * Represents an asset location as separate directory, file name and extension parts. These are set
 * directly or split from a path string by Parse, and AsText, which ToString also uses, joins them
 * back into text. Equality compares the three parts ignoring case. IsEmpty is true when all three
 * are null or empty, and AssetUri, which derives from this class, adds its own fields to that
 * check.
 */
using System;
using System.IO;
using System.Text;

namespace PrideRen.ResourceSystem
{
    public class AssetPath : IEquatable<AssetPath>
    {
        #region Public
        #region Constructors
        public AssetPath(string directory = null, string fileName = null, string extension = null)
        {
            Directory = directory;
            FileName = fileName;
            Extension = extension;
        }
        #endregion

        #region Public static methods
        /// <summary>
        /// Uses System.IO.Path; Extension is kept without its leading dot: "ui/menu.prefab" gives
        /// "ui", "menu", "prefab". A null path leaves all three parts null.
        /// </summary>
        public static AssetPath Parse(string path)
        {
            AssetPath assetPath = new AssetPath
            {
                Directory = Path.GetDirectoryName(path),
                FileName = Path.GetFileNameWithoutExtension(path),
                Extension = Path.GetExtension(path)?.TrimStart('.')
            };
            return assetPath;
        }
        #endregion

        #region Public properies
        public string Directory { get; set; }
        public string FileName { get; set; }
        public string Extension { get; set; }
        public bool HasExtension
        {
            get
            {
                return !string.IsNullOrEmpty(Extension);
            }
        }
        public bool HasDirectory
        {
            get
            {
                return !string.IsNullOrEmpty(Directory);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Each part is written only if it is requested and non-empty. The '/' goes in only when
        /// both directory and file are written, while the extension always gets its '.'. So "ui",
        /// "menu", "prefab" gives "ui/menu.prefab", and the same parts with tryFile false give
        /// "ui.prefab".
        /// </summary>
        public string AsText(bool tryDirectory = true, bool tryFile = true, bool tryExtension = true)
        {
            StringBuilder sb = new StringBuilder();
            tryDirectory &= !string.IsNullOrEmpty(Directory);
            tryFile &= !string.IsNullOrEmpty(FileName);
            tryExtension &= !string.IsNullOrEmpty(Extension);

            if (tryDirectory)
            {
                sb.Append(Directory);
            }
            if (tryFile)
            {
                if (tryDirectory)
                {
                    sb.Append('/');
                }
                sb.Append(FileName);
            }
            if (tryExtension)
            {
                sb.Append('.');
                sb.Append(Extension);
            }

            return sb.ToString();
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// Each part is compared ordinally and case-insensitively. Two nulls count as equal, but
        /// null and "" do not.
        /// </summary>
        public bool Equals(AssetPath x)
        {
            if (!string.Equals(Directory, x.Directory, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!string.Equals(FileName, x.FileName, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (!string.Equals(Extension, x.Extension, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }
        #endregion

        public override string ToString()
        {
            return AsText();
        }
        #endregion

        #region Protected
        /// <summary>
        /// Virtual so that subclasses can count extra fields; AssetUri overrides it.
        /// </summary>
        public virtual bool IsEmpty()
        {
            if (!string.IsNullOrEmpty(Directory)) return false;
            if (!string.IsNullOrEmpty(FileName)) return false;
            if (!string.IsNullOrEmpty(Extension)) return false;
            return true;
        }
        #endregion
    }
}
