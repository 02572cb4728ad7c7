/*
 * An offer reward's content record: the item or chat decoration given, the rewarded video's start
 * and end texts, icons, background, wait time and pop-up flags, and script methods for its impact
 * and visibility.
 */
using PrideRen.AmfModule.NewJsTree;

namespace GARDETOR.GOB.Codegen
{
    public class OfferRewards
    {
        public int id;
        public string code;
        public string title;
        public string rewardVideoTitleDesc;
        public string rewardVideoStartText;
        public string rewardVideoEndText;
        public bool rewardVideoDontShowPopUp;
        public string rewardVideoEndIcon;
        public string rewardVideoStartIcon;
        public string rewardVideoBackGround;
        public string rewardVideoTitleDescEnd;
        public double rewardVideoTimeWait;
        public bool rewardVideoDontShowEndPopUp;
        public int itemId;
        public int chatDecorationId;
        public JsMethod impact;
        public JsMethod visibleCondition;
    }
}
