/*
 * Fills ItemGrades objects from a LuasrvModel<TreeNode, int> or a TreeNode. The data covers
 * integer ids and grade numbers, an upgradeCosts map from int to int, two string-to-double maps
 * (skills and skillsK), a perksGrade list, an interfacePerksSkills map, and a group of or-prefixed
 * display strings. Deserialize builds a new object and Update casts an existing one, and each then
 * calls the UpdateInternal overload for its input shape. An existing collection is cleared and
 * refilled in place instead of replaced. Only the TreeNode path parses upgradeCondition through
 * GoBJsTree and passes four asset-name strings to PublishAssetName.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideRen;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ItemGradesSerializer : ValueObjectSerializer
    {
        public ItemGradesSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            ItemGrades result = new ItemGrades();
            UpdateInternal(result, model);
            return result;
        }
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            ItemGrades result = (ItemGrades)obj;
            UpdateInternal(result, model);
        }
    
        /// <summary>
        /// Reads each field from the child of the same name. For the map-like fields it iterates
        /// the child list of model[...], where each child's Key is the map key and its Container
        /// holds the value.
        /// </summary>
        private void UpdateInternal(ItemGrades result, LuasrvModel<TreeNode, int> model)
        {
		
		    result.id              = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		    result.itemId          = ElmenexHelpers.GetContainer(model["itemId"]).IntValue;
		    result.grade           = ElmenexHelpers.GetContainer(model["grade"]).IntValue;
		    result.exp             = ElmenexHelpers.GetContainer(model["exp"]).IntValue;
            
		    // Clear keeps the instance a previous Update left here; a fresh object gets a new map.
		    if(result.upgradeCosts != null) { result.upgradeCosts.Clear(); }
		    else { result.upgradeCosts = new Dictionary<int, int>(); }
		    if (model["upgradeCosts"] != null)
		    {
		        for (ChildNode<TreeNode, int> child = model["upgradeCosts"].Childs; child != null; child = child.Next)
		        {
		            LuasrvModel<TreeNode, int> value = child.model;
		            // Null children and those IsEmptyOrDefault accepts are left out. upgradeCosts
		            // keys go through int.Parse, so key "3" becomes 3 and a non-integer key throws
		            // FormatException. Because the indexer is used, a repeated key keeps the last
		            // value.
		            if (value != null && !ElmenexHelpers.IsEmptyOrDefault(value))
                        result.upgradeCosts[int.Parse(value.Key)] = value.Container.IntValue;
		        }
		    }
		    if(result.skills != null) { result.skills.Clear(); }
		    else { result.skills = new Dictionary<string, double>(); }
		    if (model["skills"] != null)
		    {
		        for (ChildNode<TreeNode, int> child = model["skills"].Childs; child != null; child = child.Next)
		        {
		            LuasrvModel<TreeNode, int> value = child.model;
		            // Keys are kept as strings here, unlike upgradeCosts.
		            if (value != null && !ElmenexHelpers.IsEmptyOrDefault(value))
                        result.skills[value.Key] = value.Container.DoubleValue;
		        }
		    }
		    if(result.skillsK != null) { result.skillsK.Clear(); }
		    else { result.skillsK = new Dictionary<string, double>(); }
		    if (model["skillsK"] != null)
		    {
		        for (ChildNode<TreeNode, int> child = model["skillsK"].Childs; child != null; child = child.Next)
		        {
		            LuasrvModel<TreeNode, int> value = child.model;
		            if (value != null && !ElmenexHelpers.IsEmptyOrDefault(value))
                        result.skillsK[value.Key] = value.Container.DoubleValue;
		        }
		    }
		    result.weaponId        = ElmenexHelpers.GetContainer(model["weaponId"]).IntValue;
            
		    if(result.perksGrade != null) { result.perksGrade.Clear(); }
		    else { result.perksGrade = new List<int>(); }
		    if (model["perksGrade"] != null)
		    {
		        for (ChildNode<TreeNode, int> child = model["perksGrade"].Childs; child != null; child = child.Next)
		        {
		            LuasrvModel<TreeNode, int> value = child.model;
		            // perksGrade keeps child order and ignores keys, so a value's place in the
		            // list comes from its position among the children, not from its key.
		            if (value != null && !ElmenexHelpers.IsEmptyOrDefault(value))
                        result.perksGrade.Add(value.Container.IntValue);
		        }
		    }
		    if(result.interfacePerksSkills != null) { result.interfacePerksSkills.Clear(); }
		    else { result.interfacePerksSkills = new Dictionary<string, int>(); }
		    if (model["interfacePerksSkills"] != null)
		    {
		        for (ChildNode<TreeNode, int> child = model["interfacePerksSkills"].Childs; child != null; child = child.Next)
		        {
		            LuasrvModel<TreeNode, int> value = child.model;
		            if (value != null && !ElmenexHelpers.IsEmptyOrDefault(value))
                        result.interfacePerksSkills[value.Key] = value.Container.IntValue;
		        }
		    }
		    // The or-prefixed fields are plain scalars read straight from their containers. None
		    // of them is passed to PublishAssetName on this path.
		    result.orCrucialGrade  = ElmenexHelpers.GetContainer(model["orCrucialGrade"]).BoolValue;
		    result.orTitle         = ElmenexHelpers.GetContainer(model["orTitle"]).StringValue;
		    result.orPictureAssetName = ElmenexHelpers.GetContainer(model["orPictureAssetName"]).StringValue;
		    result.orPictureLockAssetName = ElmenexHelpers.GetContainer(model["orPictureLockAssetName"]).StringValue;
		    result.orPrefab        = ElmenexHelpers.GetContainer(model["orPrefab"]).StringValue;
		    result.orQuality       = ElmenexHelpers.GetContainer(model["orQuality"]).IntValue;
		    result.orAssetName     = ElmenexHelpers.GetContainer(model["orAssetName"]).StringValue;
		    result.orPrefabFP      = ElmenexHelpers.GetContainer(model["orPrefabFP"]).StringValue;
		    result.orAssetNameFP   = ElmenexHelpers.GetContainer(model["orAssetNameFP"]).StringValue;
		    result.orVisualColor   = ElmenexHelpers.GetContainer(model["orVisualColor"]).StringValue;
        }
        /// <summary>
        /// Deserialize starts from a new ItemGrades, so any collection that is still null gets
        /// created inside UpdateInternal.
        /// </summary>
        public override object Deserialize(TreeNode model)
        {
            ItemGrades result = new ItemGrades();
            UpdateInternal(result, model);
            return result;
        }
        /// <summary>
        /// The cast throws InvalidCastException if obj is not an ItemGrades. The object's
        /// collections are cleared and reused rather than swapped out.
        /// </summary>
        public override void Update(object obj, TreeNode model)
        {
            ItemGrades result = (ItemGrades)obj;
            UpdateInternal(result, model);
        }
    
        /// <summary>
        /// Mirrors the LuasrvModel overload field for field, but also parses upgradeCondition and
        /// reports asset names. Absent keys take the explicit defaults passed to each Extract call.
        /// </summary>
        private void UpdateInternal(ItemGrades result, TreeNode model)
        {
            result.id              = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.itemId          = ElmenexHelpers.ExtractInt(model, "itemId", 0);
            result.grade           = ElmenexHelpers.ExtractInt(model, "grade", 0);
            result.exp             = ElmenexHelpers.ExtractInt(model, "exp", 0);
            // The upgradeCondition subtree, or the null default when the key is absent, goes to
            // GoBJsTree.Get().ParseAsBlindTree. The LuasrvModel path never sets this field.
            result.upgradeCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "upgradeCondition", null));
		   
		    if(result.upgradeCosts != null) { result.upgradeCosts.Clear(); }
		    else { result.upgradeCosts = new Dictionary<int, int>(); }
		    TreeNode node_upgradeCosts = ElmenexHelpers.ExtractNode(model, "upgradeCosts", null);
		    if(node_upgradeCosts != null)
		    {
                // A map-shaped node is tried first; if DictionaryValue is null, the node is read
                // as a list instead.
                Dictionary<string, TreeNode> dict_upgradeCosts = node_upgradeCosts.DictionaryValue;
                if (dict_upgradeCosts != null)
                {
                    foreach (KeyValuePair<string, TreeNode> pair in dict_upgradeCosts)
                    {
                        // Add throws ArgumentException on a repeated key, for example "2" and
                        // "02", which both parse to 2. The LuasrvModel path would overwrite in
                        // that case.
                        result.upgradeCosts.Add(int.Parse(pair.Key), pair.Value.IntValue);
                    }
                }
                else
                {
                    // The list fallback uses the element index as the cost key: [100, 250] gives
                    // {0: 100, 1: 250}.
                    List<TreeNode> array_upgradeCosts = node_upgradeCosts.ListValue;
                    for (int i = 0; i < array_upgradeCosts.Count; ++i)
                    {
                        result.upgradeCosts.Add(i, array_upgradeCosts[i].IntValue);
                    }
                }
            }
		   
		    // skills and skillsK follow the same map-or-list pattern with double values, and both
		    // keep their keys as strings.
		    if(result.skills != null) { result.skills.Clear(); }
		    else { result.skills = new Dictionary<string, double>(); }
		    TreeNode node_skills = ElmenexHelpers.ExtractNode(model, "skills", null);
		    if(node_skills != null)
		    {
                Dictionary<string, TreeNode> dict_skills = node_skills.DictionaryValue;
                if (dict_skills != null)
                {
                    foreach (KeyValuePair<string, TreeNode> pair in dict_skills)
                    {
                        result.skills.Add(pair.Key, pair.Value.DoubleValue);
                    }
                }
                else
                {
                    List<TreeNode> array_skills = node_skills.ListValue;
                    for (int i = 0; i < array_skills.Count; ++i)
                    {
                        // Index keys become strings, so a list [1.5, 2.0] gives {"0": 1.5, "1":
                        // 2.0}.
                        result.skills.Add(i.ToString(), array_skills[i].DoubleValue);
                    }
                }
            }
		   
		    if(result.skillsK != null) { result.skillsK.Clear(); }
		    else { result.skillsK = new Dictionary<string, double>(); }
		    TreeNode node_skillsK = ElmenexHelpers.ExtractNode(model, "skillsK", null);
		    if(node_skillsK != null)
		    {
                Dictionary<string, TreeNode> dict_skillsK = node_skillsK.DictionaryValue;
                if (dict_skillsK != null)
                {
                    foreach (KeyValuePair<string, TreeNode> pair in dict_skillsK)
                    {
                        result.skillsK.Add(pair.Key, pair.Value.DoubleValue);
                    }
                }
                else
                {
                    List<TreeNode> array_skillsK = node_skillsK.ListValue;
                    for (int i = 0; i < array_skillsK.Count; ++i)
                    {
                        result.skillsK.Add(i.ToString(), array_skillsK[i].DoubleValue);
                    }
                }
            }
            result.weaponId        = ElmenexHelpers.ExtractInt(model, "weaponId", 0);
		   
		    if(result.perksGrade != null) { result.perksGrade.Clear(); }
		    else { result.perksGrade = new List<int>(); }
		    TreeNode node_perksGrade = ElmenexHelpers.ExtractNode(model, "perksGrade", null);
		    if(node_perksGrade != null)
		    {
                // The check order is reversed for perksGrade: a list is tried first, matching the
                // List<int> target.
                List<TreeNode> array_perksGrade = node_perksGrade.ListValue;
                if (array_perksGrade != null)
                {
                    for (int i = 0; i < array_perksGrade.Count; ++i)
                    {
                        result.perksGrade.Add(array_perksGrade[i].IntValue);
                    }
                }
                else
                {
                    // A map-shaped node contributes only its values, in the order the dictionary
                    // enumerates them; the keys are dropped.
                    Dictionary<string, TreeNode> dict_perksGrade = node_perksGrade.DictionaryValue;
                    foreach (KeyValuePair<string, TreeNode> pair in dict_perksGrade)
                    {
                        result.perksGrade.Add(pair.Value.IntValue);
                    }
                }
            }
		   
		    if(result.interfacePerksSkills != null) { result.interfacePerksSkills.Clear(); }
		    else { result.interfacePerksSkills = new Dictionary<string, int>(); }
		    TreeNode node_interfacePerksSkills = ElmenexHelpers.ExtractNode(model, "interfacePerksSkills", null);
		    if(node_interfacePerksSkills != null)
		    {
                Dictionary<string, TreeNode> dict_interfacePerksSkills = node_interfacePerksSkills.DictionaryValue;
                if (dict_interfacePerksSkills != null)
                {
                    foreach (KeyValuePair<string, TreeNode> pair in dict_interfacePerksSkills)
                    {
                        result.interfacePerksSkills.Add(pair.Key, pair.Value.IntValue);
                    }
                }
                else
                {
                    List<TreeNode> array_interfacePerksSkills = node_interfacePerksSkills.ListValue;
                    for (int i = 0; i < array_interfacePerksSkills.Count; ++i)
                    {
                        // As with skills, the list fallback turns each index into a string key.
                        result.interfacePerksSkills.Add(i.ToString(), array_interfacePerksSkills[i].IntValue);
                    }
                }
            }
            result.orCrucialGrade  = ElmenexHelpers.ExtractBool(model, "orCrucialGrade", false);
            result.orTitle         = ElmenexHelpers.ExtractString(model, "orTitle", null);
            result.orPictureAssetName = ElmenexHelpers.ExtractString(model, "orPictureAssetName", null);
            // PublishAssetName gets the value just read, which is null when the key is absent. It
            // is called for orPictureAssetName, orPictureLockAssetName, orAssetName and
            // orAssetNameFP, but not for orPrefab or orPrefabFP.
            PublishAssetName(result.orPictureAssetName);
            result.orPictureLockAssetName = ElmenexHelpers.ExtractString(model, "orPictureLockAssetName", null);
            PublishAssetName(result.orPictureLockAssetName);
            result.orPrefab        = ElmenexHelpers.ExtractString(model, "orPrefab", null);
            result.orQuality       = ElmenexHelpers.ExtractInt(model, "orQuality", 0);
            result.orAssetName     = ElmenexHelpers.ExtractString(model, "orAssetName", null);
            PublishAssetName(result.orAssetName);
            result.orPrefabFP      = ElmenexHelpers.ExtractString(model, "orPrefabFP", null);
            result.orAssetNameFP   = ElmenexHelpers.ExtractString(model, "orAssetNameFP", null);
            PublishAssetName(result.orAssetNameFP);
            result.orVisualColor   = ElmenexHelpers.ExtractString(model, "orVisualColor", null);
        }
    }
}
