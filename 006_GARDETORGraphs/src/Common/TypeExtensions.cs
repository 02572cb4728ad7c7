using System;
using System.Linq;

namespace GARDETOR.Common
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The type's name as written in C#: NodeWithExitData&lt;Blackboard, String&gt; rather than NodeWithExitData`2.
        /// </summary>
        public static string GetFriendlyName(this Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }
            string name = type.Name.Substring(0, type.Name.IndexOf('`'));
            return name + "<" + string.Join(", ", type.GetGenericArguments().Select(GetFriendlyName)) + ">";
        }
    }
}
