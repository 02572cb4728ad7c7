/*
 * Holds string keys for deeplink parameters (type, window name, store category and kind) and the
 * values gui and store that they can carry.
 */
namespace Deeplinks
{
    public static class DeeplinkConstants
    {
        public const string TypeKey = "type";

        public const string WindowNameKey = "window";

        public const string StoreCategoryKey = "category";

        public const string StoreKindKey = "kind";

        public const string GuiType = "gui";

        /// <summary>
        /// Nested so the window name reads as DeeplinkConstants.WindowType.Store.
        /// </summary>
        public static class WindowType
        {
            public const string Store = "store";
        }
    }
}
