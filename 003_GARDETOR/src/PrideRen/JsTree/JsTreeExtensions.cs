/*
 * Extension helpers: the registry is read from App.JsTreeRegistry on first use and cached in a
 * static field, and InvokeIfSet returns a null result for an unset Optional, otherwise calling
 * JsTreeMethod.Invoke with the given context.
 */
using PrideRen.FancyAmf;

namespace PrideRen.JsTree {
    public static class JsTreeExtensions {
        static IJsTreeRegistry registry_;

        static IJsTreeRegistry Registry {
            get {
                if (registry_ == null)
                    registry_ = App.JsTreeRegistry;
                return registry_;
            }
        }
        
        public static void RegisterJsTreeClassInstance<T>(this T obj) where T : new() {
            Registry.RegisterJsTreeObject(obj);
        }

        /// <summary>
        /// Passes a null context.
        /// </summary>
        public static Try<object> InvokeIfSet(this Optional<JsTreeMethod> om) {
            return InvokeIfSet(om, null);
        }

        public static Try<object> InvokeIfSet(this Optional<JsTreeMethod> om, object context) {
            if (!om.IsSet) {
                return (object)null;
            }

            return om.Value.Invoke(context);
        }
    }
}
