using System;
using System.Globalization;

namespace PrideRen.AmfModule.NewJsTree.Service
{
    public static class JsTools
    {
        /// <summary>
        /// Evaluates callback with obj as the context's object, or fallback in the context as it
        /// is when obj is null. The context's object is restored afterwards.
        /// </summary>
        public static object SwitchContext(IContext context, JsMethod callback, object obj, JsMethod fallback)
        {
            if (obj == null)
            {
                return fallback == null ? null : fallback.Evaluate(context);
            }

            object previous = context.Object;
            context.Object = obj;
            try
            {
                return callback.Evaluate(context);
            }
            finally
            {
                context.Object = previous;
            }
        }

        /// <summary>
        /// Null, false, zero and an empty string are false; anything else is true.
        /// </summary>
        public static bool ToBool(object value)
        {
            if (value is bool)
            {
                return (bool)value;
            }
            string text = value as string;
            return text != null ? text.Length > 0 : ToDouble(value) != 0;
        }

        /// <summary>
        /// Numbers as they are, true as 1, text that reads as a number; anything else is 0.
        /// </summary>
        public static double ToDouble(object value)
        {
            double result;
            if (value is string)
            {
                return double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
            return value is IConvertible ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0;
        }
    }
}
