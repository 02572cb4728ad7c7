using System.Collections.Generic;

namespace GARDETOR.GOB.Codegen
{
    public class MoneyTypes
    {
        public int id;
        public string title;
        public int code;
        public string label;
        public int itemId;
        public Dictionary<int, int> exchangeItemId;
        public Dictionary<int, int> buyInItemId;
        public string pictureAssetName;
        public int storeGroupId;

        /// <summary>
        /// The currency's mark in a text, after an amount.
        /// </summary>
        public string TextLiteral
        {
            get { return label; }
        }
    }
}
