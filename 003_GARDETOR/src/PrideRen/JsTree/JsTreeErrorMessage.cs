/*
 * Exception subclass that only passes its message to the base class.
 */
using System;

namespace PrideRen.JsTree {
    public class JsTreeErrorMessage : Exception {
        public JsTreeErrorMessage(string message) : base(message) {
        }
    }
}
