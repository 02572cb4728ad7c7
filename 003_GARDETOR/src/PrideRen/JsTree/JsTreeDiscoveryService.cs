/*
 * Scans one assembly for types carrying JsTreeClassAttribute and builds a map from class name to
 * JsTreeClassInfo. The Classes getter runs InitializeContext on first read, and each
 * InitializeContext call rebuilds the map from scratch. Each marked type adds its own methods that
 * carry JsTreeMethodAttribute, keyed by the attribute's name or the method name, plus an optional
 * default method. Entries get a null Context, and GetParametersInfo is reused by
 * JsTreeExecutionRegistry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace PrideRen.JsTree {
    public class JsTreeDiscoveryService {
        public JsTreeDiscoveryService(Assembly assembly) {
            assembly_ = assembly;
        }

        public Dictionary<string, JsTreeClassInfo> Classes {
            get {
                if (classes_ == null) {
                    InitializeContext();
                }

                return classes_;
            }

            private set { classes_ = value; }
        }

        public void InitializeContext() {
            // The map is assigned before scanning, so if GetTypes throws, Classes afterwards
            // returns this empty map and does not retry.
            classes_ = new Dictionary<string, JsTreeClassInfo>();
            var classes = GetClasses_();
            if (classes.Count > 0) {
                RegisterMethods_(classes);
            }
        }

        List<Type> GetClasses_() {
            var result = new List<Type>();
            var assemblyTypes = assembly_.GetTypes();
            foreach (var type in assemblyTypes) {
                // Inherit is false, so a type is picked only if it declares the attribute itself,
                // not if it subclasses a marked class.
                if (type.GetCustomAttributes(typeof(JsTreeClassAttribute), false).Length > 0) {
                    result.Add(type);
                }
            }
            return result;
        }

        void RegisterMethods_(List<Type> types) {
            foreach (var type in types) {
                ProcessType_(type);
            }
        }

        void ProcessType_(Type type) {
            // DeclaredOnly skips inherited methods, while private and static methods are included.
            var methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            string className = null;
            string defaultMethodName = null;
            var attr = TypeDescriptor.GetAttributes(type)[typeof(JsTreeClassAttribute)] as JsTreeClassAttribute;
            if (attr != null) {
                if (!string.IsNullOrEmpty(attr.Name))
                    className = attr.Name;
                if (!string.IsNullOrEmpty(attr.DefaultMethod))
                    defaultMethodName = attr.DefaultMethod;
            }

            if (string.IsNullOrEmpty(className))
                className = type.Name;

            JsTreeClassInfo info;
            // Two types that resolve to the same name, such as Foo in two namespaces, share one
            // info, and a later method with an equal key replaces the earlier one.
            if (!classes_.ContainsKey(className)) {
                info = new JsTreeClassInfo() {
                    Name = className
                };
                classes_[className] = info;
            } else {
                info = classes_[className];
            }

            foreach (var method in methods) {
                // Checked before the attribute filter, so the default method needs no
                // JsTreeMethodAttribute; with overloads the last one enumerated wins, and a null
                // default name matches nothing.
                if (method.Name == defaultMethodName) {
                    info.DefaultMethod = new JsTreeMethodInfo {
                        MethodInfo = method,
                        Context = null,
                        ParametersInfo = GetParametersInfo(method)
                    };
                }

                object[] attrs = method.GetCustomAttributes(typeof(JsTreeMethodAttribute), false);
                string methodName;

                if (attrs == null || attrs.Length == 0)
                    continue;

                // Only the first attribute returned is read; if its Name is empty the method is
                // keyed by its own name, such as Heal.
                var methodAttribute = attrs[0] as JsTreeMethodAttribute;
                if (methodAttribute != null && !string.IsNullOrEmpty(methodAttribute.Name))
                    methodName = methodAttribute.Name;
                else
                    methodName = method.Name;

                info.Methods[methodName] = new JsTreeMethodInfo {
                    MethodInfo = method,
                    Context = null,
                    ParametersInfo = GetParametersInfo(method)
                };
            }
        }

        public static JsTreeParameterInfo[] GetParametersInfo(MethodInfo method) {
            var parametersInfo = method.GetParameters();
            // One entry per parameter in declaration order; a parameterless method yields an empty
            // array.
            var parameters = new JsTreeParameterInfo[parametersInfo.Length];

            for (int i = 0; i < parameters.Length; ++i) {
                var type = parametersInfo[i].ParameterType;
                parameters[i] = new JsTreeParameterInfo {
                    Type = type,
                    Converter = TypeDescriptor.GetConverter(type)
                };
            }

            return parameters;
        }

        Dictionary<string, JsTreeClassInfo> classes_;
        Assembly assembly_;
    }
}
