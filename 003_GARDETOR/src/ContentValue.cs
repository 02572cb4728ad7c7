using System.Linq;
using GARDETOR.GOB.Codegen;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// A content table of one record, such as the game settings.
/// </summary>
public class ContentValue<T> where T : class
{
    public T Value { get; private set; }

    /// <summary>
    /// Takes the first record of the table (a dictionary or a list), updating the one held in
    /// place; an empty or missing table leaves none.
    /// </summary>
    public void Load(TreeNode table)
    {
        TreeNode node = null;
        if (table != null && table.DictionaryValue != null)
        {
            node = table.DictionaryValue.Values.FirstOrDefault();
        }
        else if (table != null && table.ListValue != null)
        {
            node = table.ListValue.FirstOrDefault();
        }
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
