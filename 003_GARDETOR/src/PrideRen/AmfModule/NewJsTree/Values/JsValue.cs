using PrideRen.AmfModule.NewJsTree.Service;

namespace PrideRen.AmfModule.NewJsTree.Values
{
    /// <summary>
    /// The number a method gives: a literal or any expression.
    /// </summary>
    public sealed class JsValue : JsMethod<double>
    {
        private readonly JsMethod _method;

        private JsValue(JsMethod method)
        {
            _method = method;
        }

        public static JsValue ToValue(JsMethod method)
        {
            // An existing JsValue is returned as is, so wrappers never nest.
            return method as JsValue ?? new JsValue(method);
        }

        public override double Invoke(IContext context)
        {
            return JsTools.ToDouble(_method == null ? null : _method.Evaluate(context));
        }
    }
}
