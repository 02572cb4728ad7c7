/*
 * Holds a scene's name, category, dependency names and free-form key/value strings, and renders
 * the name and dependencies as text for logging.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.ResourceSystem{

	public class SceneInfo
	{
		
		public SceneInfo()
		{
			Dependencies = new List<string>();
			CustomInfo = new Dictionary<string, string>();
		}
		
		/// <summary>
		/// Chains to the parameterless constructor so both collections start empty rather than null
		/// before the name is set.
		/// </summary>
		public SceneInfo(string name) : this()
		{
			Name = name;
		}
		
		public string Name { get; set; }
		
		public List<string> Dependencies{ get; set; }
		
		public Dictionary<string, string> CustomInfo{ get; set; }
		
		public string SceneCategory{ get; set; }
		
		/// <summary>
		/// Only the name and count lines carry the prefix; dependency names follow bare, one per
		/// line, and CustomInfo and SceneCategory are not printed.
		/// </summary>
		public string ToString (string prefix)
		{
			var str = new System.Text.StringBuilder ();
			str.AppendLine (string.Format("{0}SceneInfo.Name = {1}", prefix, Name));
			str.AppendLine (string.Format("{0}SceneInfo.Dependencies.Count = {1}", prefix, Dependencies.Count));
			for(int i = 0, imax = Dependencies.Count; i < imax; ++i) {
				string depItem = Dependencies[i];
				str.AppendLine(depItem);
			}
			return str.ToString ();
		}
		
		public override string ToString ()
		{
			return ToString ("");
		}
	}
}
