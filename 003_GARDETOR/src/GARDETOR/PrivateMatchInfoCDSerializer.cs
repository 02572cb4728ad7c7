/*
 * Fills a PrivateMatchInfoCD from either a LuasrvModel or a TreeNode. It reads two integer
 * settings, mapModeId and proPlayMode, plus a dictionary of PrivateMatchPlayerCD entries taken
 * from the source key playersCL. Deserialize creates a new object and Update casts an existing
 * one, and both pass it to the UpdateInternal overload for that input form. Each player entry is
 * turned into its own object by the generic ValueObjectSerializer.Deserialize, so this class
 * handles only the outer object and how players are keyed.
 */
namespace GARDETOR
{
    namespace GOB
    {
        namespace Codegen
        {
            public sealed class PrivateMatchInfoCDSerializer : ValueObjectSerializer
            {
                public PrivateMatchInfoCDSerializer()
                {
                }


                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    GARDETOR.GOB.CustomData.PrivateMatchInfoCD result = new GARDETOR.GOB.CustomData.PrivateMatchInfoCD();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Throws InvalidCastException if obj is not a PrivateMatchInfoCD.
                    GARDETOR.GOB.CustomData.PrivateMatchInfoCD result = (GARDETOR.GOB.CustomData.PrivateMatchInfoCD)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    GARDETOR.GOB.CustomData.PrivateMatchInfoCD result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    result.mapModeId = ElmenexHelpers.GetContainer(model["mapModeId"]).IntValue;
                    result.proPlayMode = ElmenexHelpers.GetContainer(model["proPlayMode"]).IntValue;
                    // players is cleared in place or created before it is filled, so an Update
                    // replaces every earlier entry, and any code holding this dictionary sees the
                    // new set.
                    if (result.players != null)
                    {
                        result.players.Clear();
                    }
                    else
                    {
                        result.players = new System.Collections.Generic.Dictionary<string, GARDETOR.GOB.CustomData.PrivateMatchPlayerCD>();
                    }
                    // The source key is playersCL, while the field it fills is players.
                    if (model["playersCL"] != null)
                    {
                        for (var it = model["playersCL"].Childs; it != null; it = it.Next)
                        {
                            // Children that are null or flagged by IsEmptyOrDefault are skipped;
                            // the rest are stored by key through the indexer, so a repeated key
                            // keeps the last player read.
                            if (it.model != null && !ElmenexHelpers.IsEmptyOrDefault(it.model))
                            {
                                result.players[it.model.Key] = ValueObjectSerializer.Deserialize<GARDETOR.GOB.CustomData.PrivateMatchPlayerCD>(it.model);

                            }
                        }
                    }
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    GARDETOR.GOB.CustomData.PrivateMatchInfoCD result = new GARDETOR.GOB.CustomData.PrivateMatchInfoCD();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    GARDETOR.GOB.CustomData.PrivateMatchInfoCD result = (GARDETOR.GOB.CustomData.PrivateMatchInfoCD)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    GARDETOR.GOB.CustomData.PrivateMatchInfoCD result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    result.mapModeId = ElmenexHelpers.ExtractInt(model, "mapModeId", 0);
                    result.proPlayMode = ElmenexHelpers.ExtractInt(model, "proPlayMode", 0);
                    if (result.players != null)
                    {
                        result.players.Clear();
                    }
                    else
                    {
                        result.players = new System.Collections.Generic.Dictionary<string, GARDETOR.GOB.CustomData.PrivateMatchPlayerCD>();
                    }
                    var node_playersCL = ElmenexHelpers.ExtractNode(model, "playersCL");
                    if (node_playersCL != null)
                    {
                        // The dictionary form keeps the source keys and goes through Add, which
                        // throws ArgumentException if a key repeats.
                        var dict = node_playersCL.DictionaryValue;
                        if (dict != null)
                        {
                            foreach (var it in dict)
                                result.players.Add(it.Key, ValueObjectSerializer.Deserialize<GARDETOR.GOB.CustomData.PrivateMatchPlayerCD>(it.Value));
                        }
                        else
                        {
                            // The list form keys each player by its position as a string, so two
                            // players get the keys "0" and "1".
                            var list = node_playersCL.ListValue;
                            for (int it = 0; it < list.Count; ++it)
                                result.players.Add(it.ToString(), ValueObjectSerializer.Deserialize<GARDETOR.GOB.CustomData.PrivateMatchPlayerCD>(list[it]));
                        }
                    }
                }
            }
        }
    }
}
