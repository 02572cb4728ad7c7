/*
 * A news item's content record: title and its colour, text, picture, pinning, and a script
 * visibility method.
 */
using PrideRen.AmfModule.NewJsTree;

namespace GARDETOR.GOB.Codegen
{
    public class News
    {
        public int id;
        public string title;
        public string titleColor;
        public string text;
        public double unixTime;
        public string pictureAsset;
        public bool isPinned;
        public JsMethod visibleCondition;
    }
}
