/*
 * Fills a FightSettings object from either of two input shapes: a LuasrvModel<TreeNode, int> keyed
 * tree or a TreeNode. Each shape has its own UpdateInternal overload. Deserialize builds a fresh
 * object and Update refills an existing one, and both hand off to the same UpdateInternal, so the
 * two entry points differ only in who supplies the target. Scalar fields are copied one by one,
 * the beltUses and cpPointSounds dictionaries are emptied and rebuilt, and each fair-play icon
 * name is passed to PublishAssetName right after it is read.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

#pragma warning disable 108, 114, 618, 0414

namespace GARDETOR.GOB.Codegen
{
    #region Serializers

    public sealed class FightSettingsSerializer : ValueObjectSerializer
    {
        public FightSettingsSerializer()
        {
        }


        /// <summary>
        /// Returns a new FightSettings filled by UpdateInternal, typed as object to match the
        /// base-class signature.
        /// </summary>
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            FightSettings o = new FightSettings();
            UpdateInternal(o, model);
            return o;
        }


        /// <summary>
        /// The cast throws InvalidCastException when obj is another type. Otherwise the caller's
        /// instance is refilled in place, so anyone holding it sees the new values.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var o = (FightSettings)obj;

            UpdateInternal(o, model);
        }


        /// <summary>
        /// Each field is found by key through the model indexer, and GetContainer supplies the
        /// typed int, double, bool or string value.
        /// </summary>
        void UpdateInternal(FightSettings result, LuasrvModel<TreeNode, int> model)
        {
            result.overDamage = ElmenexHelpers.GetContainer(model["overDamage"]).IntValue;
            result.pingTimeout = ElmenexHelpers.GetContainer(model["pingTimeout"]).IntValue;
            result.syncWaitCnt = ElmenexHelpers.GetContainer(model["syncWaitCnt"]).IntValue;
            // The stored value is a double narrowed to float, so 0.1 in the tree becomes 0.1f,
            // about 0.100000001. slowLoadingProgress and slowLoadingMaxTime are narrowed the same
            // way.
            result.slowLoadingTime = (float)ElmenexHelpers.GetContainer(model["slowLoadingTime"]).DoubleValue;
            result.slowLoadingRAM = ElmenexHelpers.GetContainer(model["slowLoadingRAM"]).IntValue;
            result.slowLoadingProgress = (float)ElmenexHelpers.GetContainer(model["slowLoadingProgress"]).DoubleValue;
            result.slowLoadingMaxTime = (float)ElmenexHelpers.GetContainer(model["slowLoadingMaxTime"]).DoubleValue;
            // Reusing the existing dictionary instead of replacing it keeps outside references to
            // beltUses valid. Clearing it first means no entry from an earlier fill survives a
            // second Update.
            if (result.beltUses != null)
                result.beltUses.Clear();
            else
                result.beltUses = new System.Collections.Generic.Dictionary<int, int>();

            // Without a beltUses node the dictionary is left empty, not null.
            if (model["beltUses"] != null)
            {
                // Children form a singly linked list, walked through Next until it reaches null.
                for (ChildNode<TreeNode, int> beltUsesChild = model["beltUses"].Childs; beltUsesChild != null; beltUsesChild = beltUsesChild.Next)
                {
                    LuasrvModel<TreeNode, int> beltUsesItem = beltUsesChild.model;
                    // Null or empty/default children are skipped. Each kept child is keyed by
                    // int.Parse of its string Key, which throws FormatException for a non-numeric
                    // key. The indexer assignment lets a repeated key overwrite the earlier entry,
                    // so the last one wins.
                    if (beltUsesItem != null && !ElmenexHelpers.IsEmptyOrDefault(beltUsesItem))
                        result.beltUses[int.Parse(beltUsesItem.Key)] = beltUsesItem.Container.IntValue;
                }
            }
            result.pickupItemPrefab = ElmenexHelpers.GetContainer(model["pickupItemPrefab"]).StringValue;
            result.nextAutoMMTimeout = ElmenexHelpers.GetContainer(model["nextAutoMMTimeout"]).DoubleValue;
            if (result.cpPointSounds != null)
                result.cpPointSounds.Clear();
            else
                result.cpPointSounds = new System.Collections.Generic.Dictionary<int, string>();

            // Follows the same clear, walk and skip steps as beltUses, but keeps string values.
            if (model["cpPointSounds"] != null)
            {
                for (ChildNode<TreeNode, int> cpPointSoundsChild = model["cpPointSounds"].Childs; cpPointSoundsChild != null; cpPointSoundsChild = cpPointSoundsChild.Next)
                {
                    LuasrvModel<TreeNode, int> cpPointSoundsItem = cpPointSoundsChild.model;
                    if (cpPointSoundsItem != null && !ElmenexHelpers.IsEmptyOrDefault(cpPointSoundsItem))
                        result.cpPointSounds[int.Parse(cpPointSoundsItem.Key)] = cpPointSoundsItem.Container.StringValue;
                }
            }
            result.modelPrefabPath = ElmenexHelpers.GetContainer(model["modelPrefabPath"]).StringValue;
            result.warmupTime = ElmenexHelpers.GetContainer(model["warmupTime"]).DoubleValue;
            result.fairplayEnabled = ElmenexHelpers.GetContainer(model["fairplayEnabled"]).BoolValue;
            result.fairPlayHealthIcon = ElmenexHelpers.GetContainer(model["fairPlayHealthIcon"]).StringValue;
            // Each icon name is published right after it is assigned, in health, armor, grade
            // order, whatever value was read.
            PublishAssetName(result.fairPlayHealthIcon);
            result.fairPlayArmorIcon = ElmenexHelpers.GetContainer(model["fairPlayArmorIcon"]).StringValue;
            PublishAssetName(result.fairPlayArmorIcon);
            result.fairPlayGradeIcon = ElmenexHelpers.GetContainer(model["fairPlayGradeIcon"]).StringValue;
            PublishAssetName(result.fairPlayGradeIcon);

        }


        /// <summary>
        /// Same contract as the LuasrvModel overload, for TreeNode input.
        /// </summary>
        public override object Deserialize(TreeNode model)
        {
            FightSettings o = new FightSettings();
            UpdateInternal(o, model);
            return o;
        }


        public override void Update(object obj, TreeNode model)
        {
            var o = (FightSettings)obj;

            UpdateInternal(o, model);
        }


        /// <summary>
        /// Every Extract call passes a third argument chosen by field type: 0 for numbers, false
        /// for bools and null for strings.
        /// </summary>
        void UpdateInternal(FightSettings result, TreeNode model)
        {
            result.overDamage = ElmenexHelpers.ExtractInt(model, "overDamage", 0);
            result.pingTimeout = ElmenexHelpers.ExtractInt(model, "pingTimeout", 0);
            result.syncWaitCnt = ElmenexHelpers.ExtractInt(model, "syncWaitCnt", 0);
            result.slowLoadingTime = (float)ElmenexHelpers.ExtractDouble(model, "slowLoadingTime", 0);
            result.slowLoadingRAM = ElmenexHelpers.ExtractInt(model, "slowLoadingRAM", 0);
            result.slowLoadingProgress = (float)ElmenexHelpers.ExtractDouble(model, "slowLoadingProgress", 0);
            result.slowLoadingMaxTime = (float)ElmenexHelpers.ExtractDouble(model, "slowLoadingMaxTime", 0);
            if (result.beltUses != null)
                result.beltUses.Clear();
            else
                result.beltUses = new System.Collections.Generic.Dictionary<int, int>();

            // A null result leaves beltUses empty, matching the LuasrvModel overload.
            var beltUses = ElmenexHelpers.ExtractNode(model, "beltUses", null);
            if (beltUses != null)
            {
                // A node may hold its entries as a dictionary or as a list, and the dictionary
                // form is tried first. Its string keys are parsed, so {"3": 2, "5": 1} gives {3:
                // 2, 5: 1}.
                var asDict = beltUses.DictionaryValue;
                if (asDict != null)
                {
                    foreach (var field in asDict)
                    {
                        // Add throws ArgumentException if two keys parse to the same int, such as
                        // "1" and "01". Unlike the LuasrvModel overload, no entry is skipped as
                        // empty.
                        result.beltUses.Add(int.Parse(field.Key), field.Value.IntValue);
                    }
                }
                else
                {
                    // For list input the position becomes the key, so [4, 0, 9] gives {0: 4, 1: 0,
                    // 2: 9}.
                    var asList = beltUses.ListValue;
                    for (var i = 0; i < asList.Count; i++)
                    {
                        result.beltUses.Add(i, asList[i].IntValue);
                    }
                }
            }
            result.pickupItemPrefab = ElmenexHelpers.ExtractString(model, "pickupItemPrefab", null);
            result.nextAutoMMTimeout = ElmenexHelpers.ExtractDouble(model, "nextAutoMMTimeout", 0);
            if (result.cpPointSounds != null)
                result.cpPointSounds.Clear();
            else
                result.cpPointSounds = new System.Collections.Generic.Dictionary<int, string>();

            // cpPointSounds follows the same dictionary-then-list order as beltUses, storing
            // StringValue instead.
            var cpPointSounds = ElmenexHelpers.ExtractNode(model, "cpPointSounds", null);
            if (cpPointSounds != null)
            {
                var asDict = cpPointSounds.DictionaryValue;
                if (asDict != null)
                {
                    foreach (var field in asDict)
                    {
                        result.cpPointSounds.Add(int.Parse(field.Key), field.Value.StringValue);
                    }
                }
                else
                {
                    var asList = cpPointSounds.ListValue;
                    for (var i = 0; i < asList.Count; i++)
                    {
                        result.cpPointSounds.Add(i, asList[i].StringValue);
                    }
                }
            }
            result.modelPrefabPath = ElmenexHelpers.ExtractString(model, "modelPrefabPath", null);
            result.warmupTime = ElmenexHelpers.ExtractDouble(model, "warmupTime", 0);
            result.fairplayEnabled = ElmenexHelpers.ExtractBool(model, "fairplayEnabled", false);
            result.fairPlayHealthIcon = ElmenexHelpers.ExtractString(model, "fairPlayHealthIcon", null);
            PublishAssetName(result.fairPlayHealthIcon);
            result.fairPlayArmorIcon = ElmenexHelpers.ExtractString(model, "fairPlayArmorIcon", null);
            PublishAssetName(result.fairPlayArmorIcon);
            result.fairPlayGradeIcon = ElmenexHelpers.ExtractString(model, "fairPlayGradeIcon", null);
            PublishAssetName(result.fairPlayGradeIcon);

        }
    }

    #endregion
}
