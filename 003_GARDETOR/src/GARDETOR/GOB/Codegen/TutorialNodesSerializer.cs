/*
 * Fills a GARDETOR.GOB.TutorialNodes object from either a LuasrvModel<TreeNode, int> or a
 * TreeNode; the object is a step with integer, string, float and boolean settings plus a list of
 * integer picture ids. Deserialize builds a new instance, and Update casts and refills an existing
 * one, both through the UpdateInternal overload for their input. The scalar fields are read the
 * same way on both paths. The paths differ in how the tipPics list is walked: the model exposes a
 * linked chain of children, while the TreeNode may hold either a list or a dictionary. Only the
 * TreeNode path passes tipPic to PublishAssetName.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.Amf3;
using PrideRen.StreamSerialization.AmfSerialization.JCAi;
using PrideRen.StreamSerialization.Json;
using PrideRen.StreamSerialization.JsonSerialization.JCAi;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class TutorialNodesSerializer : ValueObjectSerializer
    {
        public TutorialNodesSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = new GARDETOR.GOB.TutorialNodes();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = (GARDETOR.GOB.TutorialNodes)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.TutorialNodes result, LuasrvModel<TreeNode, int> model)
        {
            result.code = ElmenexHelpers.GetContainer(model["code"]).IntValue;
            result.feedbackType = ElmenexHelpers.GetContainer(model["feedbackType"]).IntValue;
            result.dev2label = ElmenexHelpers.GetContainer(model["dev2label"]).StringValue;
            result.noobStep = ElmenexHelpers.GetContainer(model["noobStep"]).StringValue;
            result.successCount = ElmenexHelpers.GetContainer(model["successCount"]).IntValue;
            result.clientPreset = ElmenexHelpers.GetContainer(model["clientPreset"]).IntValue;
            // The container yields a double, which is narrowed to float. For example, 0.1 becomes
            // the nearest float, about 0.100000001, so values compared after a round trip may not
            // match exactly.
            result.cameraRotateDistance = (float)ElmenexHelpers.GetContainer(model["cameraRotateDistance"]).DoubleValue;
            result.health = ElmenexHelpers.GetContainer(model["health"]).IntValue;
            result.nick = ElmenexHelpers.GetContainer(model["nick"]).StringValue;
            result.feedbackDelay = (float)ElmenexHelpers.GetContainer(model["feedbackDelay"]).DoubleValue;
            result.minStage = (float)ElmenexHelpers.GetContainer(model["minStage"]).DoubleValue;
            result.needUI = ElmenexHelpers.GetContainer(model["needUI"]).BoolValue;
            result.tipTitle = ElmenexHelpers.GetContainer(model["tipTitle"]).StringValue;
            result.tipText = ElmenexHelpers.GetContainer(model["tipText"]).StringValue;
            result.tipPic = ElmenexHelpers.GetContainer(model["tipPic"]).StringValue;
            result.tipTarget = ElmenexHelpers.GetContainer(model["tipTarget"]).IntValue;
            // Reusing the existing list keeps any outside reference to it valid. Clearing it first
            // stops a repeated Update from appending the new ids after the old ones. A null list,
            // as on a fresh instance, is replaced with a new empty one.
            if(result.tipPics != null)
            {
                result.tipPics.Clear();
            }
            else
            {
                result.tipPics = new List<int>();
            }

            if(model["tipPics"] != null)
            {
                // Children form a singly linked chain, walked through Next until null. Entries
                // whose model is null, or that IsEmptyOrDefault reports as empty, are skipped. So
                // a chain of 5 children with one empty entry yields 4 ids, in chain order.
                for(var node = model["tipPics"].Childs; node != null; node = node.Next)
                {
                    var tipPic = node.model;
                    if(tipPic != null && !ElmenexHelpers.IsEmptyOrDefault(tipPic))
                    {
                        result.tipPics.Add(tipPic.Container.IntValue);
                    }
                }
            }
        }

        public override object Deserialize(TreeNode model)
        {
            var resultInstance = new GARDETOR.GOB.TutorialNodes();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, TreeNode model)
        {
            var resultInstance = (GARDETOR.GOB.TutorialNodes)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.TutorialNodes result, TreeNode model)
        {
            result.code = ElmenexHelpers.ExtractInt(model, "code", 0);
            result.feedbackType = ElmenexHelpers.ExtractInt(model, "feedbackType", 0);
            result.dev2label = ElmenexHelpers.ExtractString(model, "dev2label", null);
            result.noobStep = ElmenexHelpers.ExtractString(model, "noobStep", null);
            result.successCount = ElmenexHelpers.ExtractInt(model, "successCount", 0);
            result.clientPreset = ElmenexHelpers.ExtractInt(model, "clientPreset", 0);
            result.cameraRotateDistance = (float)ElmenexHelpers.ExtractDouble(model, "cameraRotateDistance", 0.0);
            result.health = ElmenexHelpers.ExtractInt(model, "health", 0);
            result.nick = ElmenexHelpers.ExtractString(model, "nick", null);
            result.feedbackDelay = (float)ElmenexHelpers.ExtractDouble(model, "feedbackDelay", 0.0);
            result.minStage = (float)ElmenexHelpers.ExtractDouble(model, "minStage", 0.0);
            result.needUI = ElmenexHelpers.ExtractBool(model, "needUI", false);
            result.tipTitle = ElmenexHelpers.ExtractString(model, "tipTitle", null);
            result.tipText = ElmenexHelpers.ExtractString(model, "tipText", null);
            result.tipPic = ElmenexHelpers.ExtractString(model, "tipPic", null);
            // Publishing happens directly after tipPic is read, so the name passed is this
            // update's value, or null when the key gives the null third argument.
            PublishAssetName(result.tipPic);
            result.tipTarget = ElmenexHelpers.ExtractInt(model, "tipTarget", 0);
            if(result.tipPics != null)
            {
                result.tipPics.Clear();
            }
            else
            {
                result.tipPics = new List<int>();
            }

            // A list form is read in index order. If ListValue is null, the node is read as a
            // dictionary: only its values are added, in the dictionary's enumeration order, and
            // the keys are dropped. Unlike the model path, no entry is skipped as empty here.
            var tipPicsNode = ElmenexHelpers.ExtractNode(model, "tipPics", null);
            if(tipPicsNode != null)
            {
                var listNode = tipPicsNode.ListValue;
                if(listNode != null)
                {
                    for(var i = 0; i < listNode.Count; ++i)
                    {
                        result.tipPics.Add(listNode[i].IntValue);
                    }
                }
                else
                {
                    var dicNode = tipPicsNode.DictionaryValue;
                    foreach(var pair in dicNode)
                    {
                        result.tipPics.Add(pair.Value.IntValue);
                    }
                }
            }
        }
    }
}
