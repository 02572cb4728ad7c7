/*
 * Holds one debug snapshot of the resource system and renders it as indented text. ToString clears
 * a shared StringBuilder, then appends sections for bundles, assets and the four request lists,
 * with blank lines between them. The Append* methods are public and return that same builder, so
 * callers can also build partial reports. Each has an append flag that clears the builder first
 * when set to false.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GARDETOR.ResourceSystem.Utils;
using System.Text;
using GARDETOR.ResourceSystem.Models;
using GARDETOR.ResourceSystem.Utils.Debug;

namespace GARDETOR.ResourceSystem.Monitor
{
    public sealed class ResourceSystemDebugSlice
    {
        private readonly List<string> _activeBundleRequests;
        private readonly List<string> _pendingAssetsRequests;
        private readonly List<string> _activeAssetsRequests;

        private readonly List<BundleInfo> _bundlesInMemory;
        /// <summary>
        /// Builds a new list of bundle names on every read.
        /// </summary>
        public List<string> BundlesInMemory
        {
            get
            {
                return _bundlesInMemory.Select(bi => bi.Name).ToList();
            }
        }

        private readonly Dictionary<string, List<AssetReferrerInfo>> _assetsInMemory;
        public Dictionary<string, List<AssetReferrerInfo>> AssetsInMemory
        {
            get
            {
                return _assetsInMemory;
            }
        }

        private readonly List<string> _pendingBundleRequests;
        public List<string> PendingBundleRequests
        {
            get
            {
                return _pendingBundleRequests;
            }
        }

        public List<string> ActiveBundleRequests
        {
            get
            {
                return _activeBundleRequests;
            }
        }

        /// <summary>
        /// Sums Size over the snapshot's bundles as a long. An empty snapshot gives 0.
        /// </summary>
        public long BundlesInMemoryTotalSize
        {
            get
            {
                return _bundlesInMemory.Sum(bi => bi.Size);
            }
        }

        public ResourceSystemDebugSlice(List<BundleInfo> bundlesInMemory,
                                        Dictionary<string, List<AssetReferrerInfo>> assetReferrers,
                                        List<string> pendingBundleRequests,
                                        List<string> activeBundleRequests,
                                        List<string> pendingAssetsRequests,
                                        List<string> activeAssetsRequests)
        {
            _activeBundleRequests = activeBundleRequests;
            _pendingAssetsRequests = pendingAssetsRequests;
            _activeAssetsRequests = activeAssetsRequests;
            _bundlesInMemory = bundlesInMemory;
            _assetsInMemory = assetReferrers;
            _pendingBundleRequests = pendingBundleRequests;
        }

        /// <summary>
        /// One builder is shared by ToString and all Append* methods, so each call writes into, or
        /// first clears, the same text.
        /// </summary>
        private readonly StringBuilder _sb = new StringBuilder();

        /// <summary>
        /// Starts from an empty builder, so repeated calls give the same text rather than piling up
        /// output.
        /// </summary>
        public override string ToString()
        {
            _sb.Clear();

            AppendBundlesInMemory("Bundles in memory:");
            AppendNewLine();

            AppendAssetInMemory("Assets in memory:");
            AppendNewLine();

            AppendRequests(_activeBundleRequests, "Active bundles requests:");
            AppendNewLine();

            AppendRequests(_pendingBundleRequests, "Pending bundles requests:");
            AppendNewLine();

            AppendRequests(_activeAssetsRequests, "Active assets requests:");
            AppendNewLine();

            AppendRequests(_pendingAssetsRequests, "Pending assets requests:");

            return _sb.ToString();
        }

        public void WriteTo(Stream stream)
        {
            string resultString = ToString();

            if (string.IsNullOrEmpty(resultString))
            {
                return;
            }

            // Disposing the StreamWriter also closes the caller's stream, so the stream can't be
            // written to after this call.
            using (StreamWriter sw = new StreamWriter(stream))
            {
                sw.Write(resultString);
                sw.Flush();
            }
        }

        /// <summary>
        /// A non-empty title takes one indent level, which pushes entries down a level. Example:
        /// with a title, "[0]" gets 2 levels (8 spaces) and its fields get 3 levels (12 spaces).
        /// Without a title they get 4 and 8 spaces.
        /// </summary>
        public StringBuilder AppendBundlesInMemory(string title = null, bool append = true)
        {
            if (!append)
            {
                _sb.Clear();
            }

            int indentCount = 0;
            if (!string.IsNullOrEmpty(title))
            {
                _sb.AppendLine(title);
                indentCount++;
            }

            var index = 0;

            foreach (var bundleInfo in _bundlesInMemory)
            {
                // The index counts only the bundles in this snapshot and starts at 0.
                AddIndentedLine(indentCount + 1, "[{0}]", index++);
                AddIndentedLine(indentCount + 2, "Name = \"{0}\"", bundleInfo.Name);
                AddIndentedLine(indentCount + 2, "Ux = {0}", bundleInfo.Ux);
                AddIndentedLine(indentCount + 2, "Size = {0} bytes", bundleInfo.Size);
                AddIndentedLine(indentCount + 2, "AssetInfos.Count = {0}", bundleInfo.AssetInfos.Count);
            }

            return _sb;
        }

        public StringBuilder AppendAssetInMemory(string title = null, bool append = true)
        {
            if (!append)
            {
                _sb.Clear();
            }

            int indentCount = 0;
            if (!string.IsNullOrEmpty(title))
            {
                _sb.AppendLine(title);
                indentCount++;
            }

            foreach (var data in AssetsInMemory)
            {
                string asset = data.Key;
                List<AssetReferrerInfo> referenceInfos = data.Value;

                // Each asset block opens with a blank line, so an asset's referrers are set apart
                // from the previous asset's.
                AppendNewLine();
                AddIndentedLine(indentCount, "Asset name: \"{0}\"", asset);
                var index = 0;
                foreach (var referrerInfo in referenceInfos)
                {
                    AddIndentedLine(indentCount + 1, "[{0}]", index++);
                    AddIndentedLine(indentCount + 2, "Referrer name: \"{0}\"", referrerInfo.ReferrerName);
                    AddIndentedLine(indentCount + 2, "Request key: \"{0}\"", referrerInfo.AssetRequestKey);
                }
            }

            return _sb;
        }

        /// <summary>
        /// Writes a Count line and then, for each request, its index and the parts of its text
        /// split on ';'. Each part is trimmed and placed one level deeper. Example: "Bundle: a;
        /// Progress: 0.5" becomes two lines, "Bundle: a" and "Progress: 0.5".
        /// </summary>
        public StringBuilder AppendRequests(List<string> requests, string title = null, bool append = true)
        {
            if (!append)
            {
                _sb.Clear();
            }

            int indentCount = 0;
            if (!string.IsNullOrEmpty(title))
            {
                _sb.AppendLine(title);
                indentCount++;
            }

            AddIndentedLine(indentCount, "Count: {0}", requests.Count);

            for (int i = 0; i < requests.Count; i++)
            {
                string bundleName = requests[i];

                // The index sits at the same level as the Count line, unlike the bundle and asset
                // sections.
                AddIndentedLine(indentCount, "[{0}]", i);
                var strs = bundleName.Split(';');
                foreach (var str in strs)
                {
                    AddIndentedLine(indentCount + 1, str.Trim());
                }
            }

            return _sb;
        }

        /// <summary>
        /// Indents by indentCount × 4 spaces, then formats the line with args and ends it with a
        /// newline.
        /// </summary>
        private void AddIndentedLine(int indentCount, string format, params object[] args)
        {
            _sb.AppendTab(indentCount).AppendLine(format, args);
        }

        private void AppendNewLine(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                _sb.AppendLine();
            }
        }
    }
}
