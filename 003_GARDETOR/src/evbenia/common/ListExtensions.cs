using System.Collections.Generic;

namespace evbenia.common
{
    public static class ListExtensions
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// One of the list's elements, picked at random; the list must not be empty.
        /// </summary>
        public static T Random<T>(this List<T> list)
        {
            return list[Generator.Next(list.Count)];
        }
    }
}
