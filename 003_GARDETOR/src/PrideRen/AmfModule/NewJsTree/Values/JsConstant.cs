namespace PrideRen.AmfModule.NewJsTree.Values
{
    /// <summary>
    /// A literal of the tree: a bool, a number or a string.
    /// </summary>
    public sealed class JsConstant : JsMethod<object>
    {
        private readonly object _value;

        public JsConstant(object value)
        {
            _value = value;
        }

        public override object Invoke(IContext context)
        {
            return _value;
        }
    }
}
