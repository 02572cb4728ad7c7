/*
 * Serializable record of a scene: its name, the asset names it depends on, a free-form string map
 * and a category. Both collections start out empty, and ToString lists the dependency count and
 * then each dependency name.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace GARDETOR.ResourceSystem.Models
{
    [Serializable]
	public class SceneInfo
    {
        public string Name { get; set; }
        public List<string> Dependencies { get; set; }
        public Dictionary<string, string> CustomInfo { get; set; }
        public string SceneCategory { get; set; }

        public SceneInfo()
        {
            Dependencies = new List<string>();
            CustomInfo = new Dictionary<string, string>();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the collections exist before Name is set.
        /// </summary>
        public SceneInfo(string name)
		    : this ()
        {
            Name = name;
        }

        public string ToString(string prefix)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("{0}SceneInfo.Name = {1}", prefix, Name));
            sb.AppendLine(string.Format("{0}SceneInfo.Dependencies.Count = {1}", prefix, Dependencies.Count));
            for (int i = 0, cnt = Dependencies.Count; i < cnt; i++)
            {
                string dependency = Dependencies[i];
                // Dependency names are written without the prefix, one per line after the count
                // line.
                sb.AppendLine(dependency);
            }

            return sb.ToString();
        }

        public override string ToString()
        {
            return ToString(string.Empty);
        }
    }
}
