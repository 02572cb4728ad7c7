/*
 * Serializable catalogue of bundles, assets and scenes, each held in a name-keyed dictionary that
 * ignores case (ordinal comparison). Lookups by name throw the matching *NotFoundException instead
 * of returning null. Dependency queries walk AssetInfo.Dependencies depth-first by resolving each
 * name through AssetInfos. Asset-to-bundle queries use a private reverse index, which stays empty
 * until Restore fills it from BundleInfos. Trim swaps empty collections for null, and Untrim puts
 * empty ones back; the dependency walk iterates Dependencies lists, so Untrim has to run after a
 * Trim before those queries are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDETOR.ResourceSystem.Exceptions;
using System.Text;


namespace GARDETOR.ResourceSystem.Models
{
    [Serializable]
    public class AssetBundleManifest
    {
        /// <summary>
        /// The three maps are keyed by name with StringComparer.OrdinalIgnoreCase, so "Hero" and
        /// "hero" are the same key.
        /// </summary>
        public Dictionary<string, BundleInfo> BundleInfos = new Dictionary<string, BundleInfo>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, AssetInfo> AssetInfos = new Dictionary<string, AssetInfo>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, SceneInfo> SceneInfos = new Dictionary<string, SceneInfo>(StringComparer.OrdinalIgnoreCase);

        public AssetInfo GetAssetInfo(string assetName)
        {
            AssetInfo assetInfo;

            if (!AssetInfos.TryGetValue(assetName, out assetInfo))
            {
                throw new AssetInfoNotFoundException(assetName);
            }

            return assetInfo;
        }

        public BundleInfo GetBundleInfo(string bundleName)
        {
            BundleInfo bundleInfo;

            if (!BundleInfos.TryGetValue(bundleName, out bundleInfo))
            {
                throw new BundleInfoNotFoundException(bundleName);
            }

            return bundleInfo;
        }

        public SceneInfo GetSceneInfo(string sceneName)
        {
            SceneInfo sceneInfo;

            if (!SceneInfos.TryGetValue(sceneName, out sceneInfo))
            {
                throw new SceneInfoNotFoundException(sceneName);
            }

            return sceneInfo;
        }

        /// <summary>
        /// Keeps the order of bundleNames and does not remove duplicates. The first unknown name
        /// throws, and no partial list is returned.
        /// </summary>
        public List<BundleInfo> GetBundleInfos(IEnumerable<string> bundleNames)
        {
            List<BundleInfo> bundleInfos = new List<BundleInfo>();

            foreach (var bundleName in bundleNames)
            {
                BundleInfo bundleInfo;

                if (BundleInfos.TryGetValue(bundleName, out bundleInfo))
                {
                    bundleInfos.Add(bundleInfo);
                }
                else
                {
                    throw new BundleInfoNotFoundException(bundleName);
                }
            }

            return bundleInfos;
        }
        
        /// <summary>
        /// Reads _infoIndex, which only holds entries after Restore. Before that, every name throws
        /// AssetInfoNotFoundException.
        /// </summary>
        public BundleInfo GetBundleByAssetName(string assetName)
        {
            BundleInfo bundleInfo;

            if (!_infoIndex.TryGetValue(assetName, out bundleInfo))
            {
                throw new AssetInfoNotFoundException(assetName);
            }

            return bundleInfo;
        }

        /// <summary>
        /// Each name has to resolve, or the method throws. Assets that share a bundle add it only
        /// once, through Distinct.
        /// </summary>
        public IEnumerable<BundleInfo> GetBundlesByAssetNames(IEnumerable<string> assetNames)
        {
            if (assetNames == null) throw new ArgumentNullException("assetNames");

            List<BundleInfo> bundleInfos = new List<BundleInfo>();

            foreach (var assetName in assetNames)
            {
                BundleInfo bundleInfo = GetBundleByAssetName(assetName);
                bundleInfos.Add(bundleInfo);
            }

            return bundleInfos.Distinct();
        }

        public IEnumerable<AssetInfo> GetAssetInfosByTag(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                throw new ArgumentException("Tag name is empty");
            }

            List<AssetInfo> assetInfos = new List<AssetInfo>();

            foreach (KeyValuePair<string, AssetInfo> kvp in AssetInfos)
            {
                // The tag is compared with ==, which is ordinal and case-sensitive, unlike the
                // dictionary keys.
                if (kvp.Value.GameAssetTypeTag == tag)
                {
                    assetInfos.Add(kvp.Value);
                }
            }

            return assetInfos.Distinct();
        }

        /// <summary>
        /// Returns the asset itself followed by its dependencies, gathered depth-first. An asset
        /// reached through several paths appears once after Distinct. Example: A depends on B and
        /// C, and B depends on C. The walk collects A, B, C, C, which Distinct reduces to A, B, C.
        /// </summary>
        public IEnumerable<AssetInfo> GetAssetWithDependencies(AssetInfo assetInfo)
        {
            if (assetInfo == null) throw new ArgumentNullException("assetInfo");

            LinkedList<AssetInfo> list = new LinkedList<AssetInfo>();

            GetAssetWithDependenciesRecursive(list, assetInfo);

            return list.Distinct();
        }

        /// <summary>
        /// Maps the asset and each of its dependencies to its bundle. Bundles are not de-duplicated
        /// here, so two assets in one bundle give that bundle twice. excludeMainBundle skips only
        /// the entry whose asset name equals the main asset's name; another asset living in the
        /// main bundle still adds that bundle.
        /// </summary>
        public IEnumerable<BundleInfo> GetBundleWithDependencies(AssetInfo mainAssetInfo, bool excludeMainBundle = false)
        {
            IEnumerable<AssetInfo> assetWithDependencies = GetAssetWithDependencies(mainAssetInfo);

            List<BundleInfo> bundleInfos = new List<BundleInfo>();

            foreach (AssetInfo assetInfo in assetWithDependencies)
            {
                string assetName = assetInfo.Name;

                if (excludeMainBundle && (assetName == mainAssetInfo.Name))
                {
                    continue;
                }

                BundleInfo bundleInfo = GetBundleByAssetName(assetName);
                bundleInfos.Add(bundleInfo);
            }

            return bundleInfos;
        }

        public List<string> GetAssetWithDependenciesNames(AssetInfo assetInfo)
        {
            return GetAssetInfosNames(GetAssetWithDependencies(assetInfo));
        }

        public List<string> GetSceneDependenciesNames(SceneInfo sceneInfo)
        {
            return GetAssetInfosNames(GetSceneDependencies(sceneInfo));
        }

        /// <summary>
        /// The scene's own name comes first, followed by the names of its distinct dependencies. A
        /// scene is not an AssetInfo, so it is not part of the walk.
        /// </summary>
        public List<string> GetSceneWithDependenciesNames(SceneInfo sceneInfo)
        {
            IEnumerable<AssetInfo> sceneWithDependencies = GetSceneDependencies(sceneInfo);

            var assetNames = new List<string>();
            assetNames.Add(sceneInfo.Name);
            assetNames.AddRange(GetAssetInfosNames(sceneWithDependencies));

            return assetNames;
        }

        private static List<string> GetAssetInfosNames(IEnumerable<AssetInfo> dependencies)
        {
            List<string> assetNames = new List<string>();

            foreach (AssetInfo assetInfo in dependencies)
            {
                assetNames.Add(assetInfo.Name);
            }

            return assetNames;
        }

        public IEnumerable<AssetInfo> GetSceneDependencies(SceneInfo sceneInfo)
        {
            if (sceneInfo == null) throw new ArgumentNullException("sceneInfo");

            // The walk starts from the scene's dependency list, so unlike GetAssetWithDependencies
            // the result never includes the scene itself.
            return GetAssetsDependencies(sceneInfo.Dependencies, true);
        }

        private IEnumerable<AssetInfo> GetAssetsDependencies(IEnumerable<string> assetNames, bool distinct)
        {
            LinkedList<AssetInfo> assetsList = new LinkedList<AssetInfo>();

            GetDependencies(assetsList, assetNames);

            // When distinct is false, the raw depth-first list is returned, with any repeats.
            return distinct ? assetsList.Distinct() : (IEnumerable<AssetInfo>)assetsList;
        }

        /// <summary>
        /// Adds the asset before recursing, which yields pre-order: each asset comes before
        /// everything it depends on.
        /// </summary>
        private void GetAssetWithDependenciesRecursive(LinkedList<AssetInfo> list, AssetInfo assetInfo)
        {
            list.AddLast(assetInfo);

            GetDependencies(list, assetInfo.Dependencies);
        }

        private void GetDependencies(LinkedList<AssetInfo> list, IEnumerable<string> assetDependencies)
        {
            foreach (string dependency in assetDependencies)
            {
                AssetInfo dependentAsset;

                if (AssetInfos.TryGetValue(dependency, out dependentAsset))
                {
                    GetAssetWithDependenciesRecursive(list, dependentAsset);
                }
                else
                {
                    // Any dependency name without an AssetInfo stops the whole walk with this
                    // exception.
                    throw new AssetInfoNotFoundException(string.Format("Dependency '{0}' doesn't have AssetInfo in manifest. Check your processors for custom adding dependencies or AssetInfos", dependency));
                }
            }
        }

        /// <summary>
        /// Reverse index from asset name to its bundle, built only by Restore and read by
        /// GetBundleByAssetName.
        /// </summary>
        private Dictionary<string, BundleInfo> _infoIndex = new Dictionary<string, BundleInfo>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Rebuilds the asset-to-bundle index from each bundle's AssetInfos list. Dictionary.Add
        /// throws ArgumentException if one asset name, ignoring case, appears in two bundles, which
        /// leaves the index partly filled.
        /// </summary>
        public void Restore()
        {
            _infoIndex.Clear();
            foreach (var bundleInfo in BundleInfos.Values)
            {
                for (int i = 0, icnt = bundleInfo.AssetInfos.Count; i < icnt; i++)
                {
                    var assetName = bundleInfo.AssetInfos[i];
                    _infoIndex.Add(assetName, bundleInfo);
                }
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("AssetBundleManifest:");

            if (BundleInfos != null)
            {
                sb.AppendLine("Bundles:");
                foreach (var pair in BundleInfos)
                {
                    // Each KeyValuePair prints as "[key, value]", which uses the value's own
                    // ToString.
                    sb.AppendLine(pair.ToString());
                }
            }

            if (AssetInfos != null)
            {
                sb.AppendLine("Assets:");
                foreach (var pair in AssetInfos)
                {
                    sb.AppendLine(pair.ToString());
                }
            }

            if (SceneInfos != null)
            {
                sb.AppendLine("Scenes:");
                foreach (var pair in SceneInfos)
                {
                    sb.AppendLine(pair.ToString());
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Only collections that exist and are empty become null. Non-empty ones are left as they
        /// are.
        /// </summary>
        public void Trim()
        {
            foreach (var pair in BundleInfos)
            {
                if (pair.Value.CustomInfo != null && pair.Value.CustomInfo.Count == 0)
                {
                    pair.Value.CustomInfo = null;
                }
            }

            foreach (var pair in AssetInfos)
            {
                if (pair.Value.CustomInfo != null && pair.Value.CustomInfo.Count == 0)
                {
                    pair.Value.CustomInfo = null;
                }

                if (pair.Value.Dependencies != null && pair.Value.Dependencies.Count == 0)
                {
                    pair.Value.Dependencies = null;
                }
            }

            foreach (var pair in SceneInfos)
            {
                if (pair.Value.CustomInfo != null && pair.Value.CustomInfo.Count == 0)
                {
                    pair.Value.CustomInfo = null;
                }

                if (pair.Value.Dependencies != null && pair.Value.Dependencies.Count == 0)
                {
                    pair.Value.Dependencies = null;
                }
            }
        }

        /// <summary>
        /// Reverses Trim by giving every null CustomInfo or Dependencies a new empty collection.
        /// </summary>
        public void Untrim()
        {
            foreach (var pair in BundleInfos)
            {
                if (pair.Value.CustomInfo == null)
                {
                    pair.Value.CustomInfo = new Dictionary<string, string>();
                }
            }

            foreach (var pair in AssetInfos)
            {
                if (pair.Value.CustomInfo == null)
                {
                    pair.Value.CustomInfo = new Dictionary<string, string>();
                }

                if (pair.Value.Dependencies == null)
                {
                    pair.Value.Dependencies = new List<string>();
                }
            }

            foreach (var pair in SceneInfos)
            {
                if (pair.Value.CustomInfo == null)
                {
                    pair.Value.CustomInfo = new Dictionary<string, string>();
                }

                if (pair.Value.Dependencies == null)
                {
                    pair.Value.Dependencies = new List<string>();
                }
            }
        }
    }
}
