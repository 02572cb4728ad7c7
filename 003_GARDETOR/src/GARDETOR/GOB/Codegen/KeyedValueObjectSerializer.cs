using System;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// A serializer for a flat record that reads the same keys from either tree form; a missing
    /// key reads as an empty value.
    /// </summary>
    public abstract class KeyedValueObjectSerializer<T> : ValueObjectSerializer where T : class, new()
    {
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            var result = new T();
            Update(result, model);
            return result;
        }

        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            Fill((T)obj, key => ElmenexHelpers.GetContainer(model[key]));
        }

        public override object Deserialize(TreeNode model)
        {
            var result = new T();
            Update(result, model);
            return result;
        }

        public override void Update(object obj, TreeNode model)
        {
            Fill((T)obj, key => ElmenexHelpers.ExtractNodeSafe(model, key));
        }

        protected abstract void Fill(T result, Func<string, TreeNode> read);
    }
}
