using GARDETOR.GOB.Codegen;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// A content record that stands alone, such as the game settings.
/// </summary>
public class ContentValue<T> where T : class
{
    public T Value { get; private set; }

    /// <summary>
    /// Takes the record of node, updating the one held in place; a missing node leaves none.
    /// </summary>
    public void Load(TreeNode node)
    {
        if (node == null)
        {
            Value = null;
        }
        else if (Value != null)
        {
            ValueObjectSerializer.Update(Value, node);
        }
        else
        {
            Value = ValueObjectSerializer.Deserialize<T>(node);
        }
    }
}
