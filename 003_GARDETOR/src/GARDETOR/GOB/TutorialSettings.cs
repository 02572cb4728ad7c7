/*
 * The tutorial's content settings: its scene and map mode, splashes, health, skip and level rules,
 * and a script visibility method.
 */
using PrideRen.AmfModule.NewJsTree;

namespace GARDETOR.GOB
{
    public class TutorialSettings
    {
        public string sceneName;
        public int mapModeId;
        public int selfHealth;
        public int tutorialQuest;
        public bool forceLocal;
        public string startSplash;
        public string finishSplash;
        public bool canSkip;
        public int levelThreshold;
        public JsMethod visibleCondition;
    }
}
