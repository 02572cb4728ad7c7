/*
 * Attribute marking a class or interface for JsTreeDiscoveryService, optionally overriding its
 * name and naming a default method; JsTreeClassInfo holds what discovery collects under one name.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.JsTree {
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = false)]
    public class JsTreeClassAttribute : System.Attribute {
        public JsTreeClassAttribute() { }
        public JsTreeClassAttribute(string name) {
            Name = name;
        }

        public string Name { get; set; }
        /// <summary>
        /// Matched exactly against declared method names, and the matched method needs no
        /// JsTreeMethodAttribute.
        /// </summary>
        public string DefaultMethod { get; set; }
    }

    public class JsTreeClassInfo {
        public JsTreeClassInfo() {
            Methods = new Dictionary<string, JsTreeMethodInfo>();
        }

        public string Name { get; set; }
        public Dictionary<string, JsTreeMethodInfo> Methods { get; private set; }
        public object Object { get; set; }
        public JsTreeMethodInfo DefaultMethod { get; set; }
    }
}
