namespace PrideRen.AmfModule.NewJsTree.Context
{
    /// <summary>
    /// A method that evaluates part of the tree against another object.
    /// </summary>
    public abstract class JsContext : JsMethod<object>
    {
    }
}
