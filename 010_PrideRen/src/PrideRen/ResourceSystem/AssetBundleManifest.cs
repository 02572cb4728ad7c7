/*
 * Holds the description of built bundles, assets and scenes in three public dictionaries keyed by
 * name, and answers lookups over them: which bundle carries an asset, and the full dependency
 * closure of an asset or scene. The asset-to-bundle lookup reads a private index that only
 * Restored fills. So Restored has to run after BundleInfos is populated and before
 * GetBundleByAssetName is called. Trim and Untrim turn empty collections into null and back.
 * Dependency queries read the Dependencies lists directly, so they need the untrimmed form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrideRen.ResourceSystem
{
    public class AssetBundleManifest
    {
        #region public fields
        /// <summary>
        /// Keyed by name. Each bundle entry lists the names of the assets it contains, and Restored
        /// turns those lists into the reverse index.
        /// </summary>
        public Dictionary<string, BundleInfo> BundleInfos = new Dictionary<string, BundleInfo>();
        public Dictionary<string, AssetInfo> AssetInfos = new Dictionary<string, AssetInfo>();
        public Dictionary<string, SceneInfo> SceneInfos = new Dictionary<string, SceneInfo>();
        #endregion

        /// <summary>
        /// Maps a lower-cased asset name to the bundle that holds it. It is rebuilt only by
        /// Restored.
        /// </summary>
        private Dictionary<string, BundleInfo> _infoIndex = new Dictionary<string, BundleInfo>();

        #region public methods

        /// <summary>
        /// Throws ArgumentException for an empty name or for one missing from the index. The name
        /// is lower-cased first, so "UI/Menu" and "ui/menu" resolve to the same bundle.
        /// </summary>
        public BundleInfo GetBundleByAssetName(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                throw new ArgumentException("Asset name is empty");
            }

            BundleInfo bundleInfo = null;

            if (!_infoIndex.TryGetValue(assetName.ToLower(), out bundleInfo))
            {
                throw new ArgumentException(string.Format("Asset {0} not't found in Manifest", assetName));
            }

            return bundleInfo;
        }

        /// <summary>
        /// Returns the asset itself first, followed by every asset reached through its
        /// Dependencies, gathered recursively by GetAssetsDependencies. Only the dependency part
        /// passes through Distinct.
        /// </summary>
        public List<AssetInfo> GetAssetWithDependencies(AssetInfo assetInfo)
        {
            List<AssetInfo> result = new List<AssetInfo>();
            if (assetInfo == null)
            {
                throw new ArgumentNullException("assetInfo");
            }
            result.Add(assetInfo);
            result.AddRange(GetAssetsDependencies(assetInfo.Dependencies));

            return result;
        }

        /// <summary>
        /// Unlike GetAssetWithDependencies, the result does not contain the scene itself, only the
        /// closure of the assets the scene lists.
        /// </summary>
        public List<AssetInfo> GetSceneDependencies(SceneInfo sceneInfo)
        {
            if (sceneInfo == null)
            {
                throw new ArgumentNullException("sceneInfo");
            }

            return GetAssetsDependencies(sceneInfo.Dependencies);
        }

        /// <summary>
        /// Tags are compared with exact string equality. When no asset carries the tag, the result
        /// is an empty list, because Where followed by ToList always yields a list.
        /// </summary>
        public List<AssetInfo> GetAssetInfosByTag(string tag)
        {
            List<AssetInfo> assetInfoes = null;
            if (string.IsNullOrEmpty(tag))
            {
                throw new ArgumentException("Tag name is empty");
            }

            assetInfoes = AssetInfos.Values.Where(assetInfo => assetInfo.GameAssetTypeTag == tag).ToList();

            if (assetInfoes == null)
            {
                throw new ArgumentException(string.Format("Manifest don't contains any bindles for '{0}' GameAssetType.Tag ", tag));
            }

            return assetInfoes.Distinct().ToList();
        }

        /// <summary>
        /// Clears and rebuilds the lower-cased asset-name index from every bundle's AssetInfos
        /// list. Dictionary.Add throws ArgumentException if two names, in one bundle or across
        /// bundles, are equal after lower-casing, e.g. "Hero.png" and "hero.png".
        /// </summary>
        public void Restored()
        {
            _infoIndex.Clear();
            foreach (BundleInfo bundleInfo in BundleInfos.Values)
            {
                int lenght = bundleInfo.AssetInfos.Count;
                for (int i = 0; i < lenght; i++)
                {
                    string key = bundleInfo.AssetInfos[i];
                    _infoIndex.Add(key.ToLower(), bundleInfo);
                }
            }
        }

        /// <summary>
        /// Writes one line per dictionary entry using KeyValuePair's "[key, value]" text, so the
        /// detail shown depends on each info type's ToString. Everything goes out as a single Unity
        /// log message. A section whose dictionary is null is left out, which is the case for
        /// SceneInfos after Trim.
        /// </summary>
        public void Print()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("AssetBundleMainfest:");
            if (BundleInfos != null)
            {
                stringBuilder.AppendLine("Bundles:");
                foreach (KeyValuePair<string, BundleInfo> bundlePair in BundleInfos)
                {
                    stringBuilder.AppendLine(bundlePair.ToString());
                }
            }

            if (AssetInfos != null)
            {
                stringBuilder.AppendLine("Assets:");
                foreach (KeyValuePair<string, AssetInfo> assetPair in AssetInfos)
                {
                    stringBuilder.AppendLine(assetPair.ToString());
                }
            }

            if (SceneInfos != null)
            {
                stringBuilder.AppendLine("Scenes:");
                foreach (KeyValuePair<string, SceneInfo> scenesPair in SceneInfos)
                {
                    stringBuilder.AppendLine(scenesPair.ToString());
                }
            }

            UnityEngine.Debug.Log(stringBuilder.ToString());
        }

        /// <summary>
        /// Sets empty CustomInfo and Dependencies collections to null, and does the same to
        /// SceneInfos when it holds no scenes. BundleInfos and AssetInfos themselves are kept.
        /// Untrim reverses this.
        /// </summary>
        public void Trim()
        {
            //remove all empty collections
            foreach (BundleInfo bundleInfo in BundleInfos.Values)
            {
                if (bundleInfo.CustomInfo == null)
                {
                    continue;
                }
                if (bundleInfo.CustomInfo.Count == 0)
                {
                    bundleInfo.CustomInfo = null;
                }
            }

            foreach (AssetInfo assetInfo in AssetInfos.Values)
            {
                if (assetInfo.CustomInfo != null && assetInfo.CustomInfo.Count == 0)
                {
                    assetInfo.CustomInfo = null;
                }
                if (assetInfo.Dependencies != null && assetInfo.Dependencies.Count == 0)
                {
                    assetInfo.Dependencies = null;
                }
            }

            if (SceneInfos != null && SceneInfos.Count == 0)
            {
                SceneInfos = null;
            }
        }

        /// <summary>
        /// Replaces every null collection that Trim may have produced with an empty one. After
        /// this, code that reads Count on these collections or iterates them can run.
        /// </summary>
        public void Untrim()
        {
            //add all empty collections
            foreach (BundleInfo bundleInfo in BundleInfos.Values)
            {
                if (bundleInfo.CustomInfo == null)
                {
                    bundleInfo.CustomInfo = new Dictionary<string, string>();
                }
            }

            foreach (AssetInfo assetInfo in AssetInfos.Values)
            {
                if (assetInfo.CustomInfo == null)
                {
                    assetInfo.CustomInfo = new Dictionary<string, string>();
                }

                if (assetInfo.Dependencies == null)
                {
                    assetInfo.Dependencies = new List<string>();
                }
            }
            if (SceneInfos == null)
            {
                SceneInfos = new Dictionary<string, SceneInfo>();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Each name is looked up in AssetInfos with the dictionary's own comparer, not lower-cased
        /// as in GetBundleByAssetName. Each found asset contributes itself plus its own closure via
        /// GetAssetWithDependencies, so if A depends on B and B depends on C, A's list yields B, C.
        /// A name with no entry throws NullReferenceException naming the dependency. Because Count
        /// is read at once, the list passed in must not be null.
        /// </summary>
        private List<AssetInfo> GetAssetsDependencies(List<string> assetNames)
        {
            List<AssetInfo> result = new List<AssetInfo>();
            int length = assetNames.Count;
            for (int i = 0; i < length; i++)
            {
                AssetInfo value;
                string assetName = assetNames[i];
                if (AssetInfos.TryGetValue(assetName, out value))
                {
                    result.AddRange(GetAssetWithDependencies(AssetInfos[assetName]));
                }
                else
                {
                    throw new NullReferenceException(string.Format(
                        "Dependency '{0}' doesn't have AssetInfo in manifest. Check your processors for custom adding dependecies or AssetInfos", assetName));
                }
            }
            // Drops assets repeated through shared dependencies, keeping first occurrences in
            // order and using AssetInfo's equality.
            return result.Distinct().ToList();
        }
        #endregion

    }
}
