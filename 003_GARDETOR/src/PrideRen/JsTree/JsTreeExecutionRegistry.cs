/*
 * Keeps one table from "Class.Method" keys to JsTreeMethodInfo entries and invokes them by name.
 * The constructor runs a JsTreeDiscoveryService over this assembly and each configured one, then
 * logs every key; RegisterJsTreeObject later adds instance methods bound to a given object. Invoke
 * temporarily replaces Context for the call and sends unknown keys to HandleNonexistantMethod,
 * which falls back to a class's default method. A separate name-to-double variable store sits
 * alongside.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Linq;
using System.Text;

namespace PrideRen.JsTree {
    /// <summary>
    /// Supplies no assemblies, so the parameterless constructor scans only the registry's own
    /// assembly.
    /// </summary>
    class EmptyJsTreeRegistryConfig : IJsTreeRegistryConfig {
        public EmptyJsTreeRegistryConfig() {
            Assemblies = new Assembly[] {};
        }

        public IEnumerable<Assembly> Assemblies { get; private set; }
    }

    public class JsTreeExecutionRegistry : IDisposable, IJsTreeRegistry {
        public JsTreeExecutionRegistry()
            : this(new EmptyJsTreeRegistryConfig()) {
        }

        public JsTreeExecutionRegistry(IJsTreeRegistryConfig config) {
            variables_ = new Dictionary<string, double>();
            DiscoverAndInitializeClasses_(config);

            var sbLog = new StringBuilder();
            // One log line per key; for example, key Hero.Heal on Player's void Heal(int amount)
            // gives "Hero.Heal - Void Player.Heal (Int32 amount)".
            foreach (var entry in methodsCache_) {
                var method = entry.Value.MethodInfo;
                var parameters =
                    String.Join(", ", method.GetParameters()
                        .Select(pi => String.Format("{0} {1}", pi.ParameterType.Name, pi.Name))
                        .ToArray());
                sbLog.AppendFormat("{0} - {4} {1}.{2} ({3})\n",
                    entry.Key,
                    method.DeclaringType.Name,
                    method.Name,
                    parameters,
                    method.ReturnType.Name);
            }
            Logger.AddRecord(string.Format("Done discovering JsTreeClasses, registered {0} methods", methodsCache_.Count), sbLog.ToString());
        }

        public object Invoke(string methodName, object[] parameters) {
            return Invoke(null, methodName, parameters);
        }

        public double GetVariable(string name) {
            // A missing name reads as 0 without being stored.
            return variables_.ContainsKey(name) ? variables_[name] : 0;
        }

        public void AddToVariable(string name, double value) {
            // An absent name starts at value, so adding 2 twice to a new name gives 4.
            if (variables_.ContainsKey(name))
                variables_[name] += value;
            else
                variables_[name] = value;
        }

        public void SetVariable(string name, double value) {
            variables_[name] = value;
        }

        public void SetDefaultContext(object context) {
            Context = context;
        }

        public object Context { get; private set; }

        public object Invoke(object context, string methodName, object[] parameters, ref Dictionary<string, double> variables) {
            // A null dictionary throws ArgumentNullException before any lookup.
            if (variables == null)
                throw new ArgumentNullException("variables");

            // Unknown keys leave Context untouched and go to the fallback, which may throw.
            if (!methodsCache_.ContainsKey(methodName)) {
                return HandleNonexistantMethod(methodName);
            }

            // A null context keeps the current default, and the previous value is restored after
            // the call, so nested invokes leave the default in place.
            var lastContext = Context;
            Context = context ?? Context;

            var result = methodsCache_[methodName].Invoke(Context, parameters);

            Context = lastContext;
            return result;
        }
        
        public object Invoke(object context, string methodName, object[] parameters) {
            return Invoke(context, methodName, parameters, ref variables_);
        }

        public void RegisterJsTreeObject<T>(T obj) {
            var t = typeof(T);
            var classAttribute = TypeDescriptor.GetAttributes(t)[typeof(JsTreeClassAttribute)]
                as JsTreeClassAttribute;

            var typeName = classAttribute == null || string.IsNullOrEmpty(classAttribute.Name)
                ? t.Name 
                : classAttribute.Name;

            // Public methods only, inherited ones included; keys use the name resolved from T, not
            // from the object's runtime type.
            var methods = t.GetMethods();
            foreach (var method in methods) {
                if (method.IsStatic)
                    continue;

                object[] attributes = method.GetCustomAttributes(typeof(JsTreeMethodAttribute), false);
                JsTreeMethodAttribute methodAttribute = null;
                if (attributes.Length > 0)
                    methodAttribute = attributes[0] as JsTreeMethodAttribute;

                if (methodAttribute == null)
                    continue;

                var methodName = string.IsNullOrEmpty(methodAttribute.Name)
                    ? method.Name
                    : methodAttribute.Name;
                // For example, T tagged with name Shop and a method Buy gives key Shop.Buy,
                // replacing any discovered entry with that key.
                var key = string.Format("{0}.{1}", typeName, methodName);
                var methodParameters = JsTreeDiscoveryService.GetParametersInfo(method);

                var methodInfo = new JsTreeMethodInfo {
                    MethodInfo = method,
                    Context = obj,
                    ParametersInfo = methodParameters
                };
                methodsCache_[key] = methodInfo;
            }
        }

        void DiscoverAndInitializeClasses_(IJsTreeRegistryConfig config) {
            methodsCache_ = new Dictionary<string, JsTreeMethodInfo>();
            defaultMethodsByClassName_ = new Dictionary<string, JsTreeMethodInfo>();
            // This assembly is always scanned first; Distinct compares service instances, which
            // define no equality, so an assembly listed twice is scanned twice.
            var discoveryServices = new List<JsTreeDiscoveryService> {
                new JsTreeDiscoveryService(typeof(JsTreeExecutionRegistry).Assembly)
            };
            discoveryServices.AddRange(
                from assembly in config.Assemblies
                select new JsTreeDiscoveryService(assembly));
            foreach (var discoveryService in discoveryServices.Distinct()) {
                var classes = discoveryService.Classes.Values;
                foreach (var jsClass in classes) {
                    if (jsClass.DefaultMethod != null)
                        defaultMethodsByClassName_.Add(jsClass.Name, jsClass.DefaultMethod);

                    foreach (var method in jsClass.Methods) {
                        var methodName = string.Format("{0}.{1}", jsClass.Name, method.Key);
                        methodsCache_[methodName] = method.Value;
                    }
                }
            }
        }

        protected virtual object HandleNonexistantMethod(string methodName) {
            // The class part is the text before the first dot, so Hero.Fly gives Hero, and a key
            // with no dot uses the whole key.
            var rootMethodName = methodName.Split('.')[0];
            if (defaultMethodsByClassName_.ContainsKey(rootMethodName)) {
                var defaultMethod = defaultMethodsByClassName_[rootMethodName];
                Logger.AddRecord(string.Format("Function {0} is not registered. So {1}'s default method {2} used.", methodName, rootMethodName, defaultMethod.MethodInfo.Name), LoggerLevel.UNITY_ERROR);
                // The default method receives a null argument array rather than the caller's
                // parameters, and the fallback is logged as an error.
                return defaultMethod.Invoke((object[])null);
            } else {
                throw new ArgumentException(string.Format("Function {0} is not registered", methodName));
            }
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Override point for subclasses; this class holds nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
        }

        Dictionary<string, JsTreeMethodInfo> methodsCache_;
        Dictionary<string, JsTreeMethodInfo> defaultMethodsByClassName_;
        Dictionary<string, double> variables_;
    }
}
