/*
 * StringBuilder helpers for resetting the builder, appending a formatted line and indenting with
 * spaces.
 */
using System.Text;

namespace GARDETOR.ResourceSystem.Utils
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder Clear(this StringBuilder sb)
        {
            // Length is set to 0 first, because Capacity can't be set below the current Length.
            sb.Length = 0;
            sb.Capacity = 0;

            return sb;
        }

        public static StringBuilder AppendLine(this StringBuilder sb, string format, params object[] args)
        {
            sb.AppendFormat(format, args).AppendLine();

            return sb;
        }

        public static StringBuilder AppendTab(this StringBuilder sb, int tabsCount = 1, int spacesInTab = 4)
        {
            // Appends tabsCount × spacesInTab spaces. With the defaults, one call adds 4 spaces.
            sb.Append(' ', tabsCount * spacesInTab);

            return sb;
        }
    }
}
