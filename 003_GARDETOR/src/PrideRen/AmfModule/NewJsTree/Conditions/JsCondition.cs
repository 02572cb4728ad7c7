/*
 * Base of the script methods whose result is a bool, such as the And, Or and Not conditions.
 */
namespace PrideRen.AmfModule.NewJsTree.Conditions
{
    public abstract class JsCondition : JsMethod<bool>
    {
    }
}
