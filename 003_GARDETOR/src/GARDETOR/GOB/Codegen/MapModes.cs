/*
 * A map mode's content record: the map it uses, the respawn delay range, area capacity and player
 * weight, drop distance rules, frag and score limits, loading hints overall and per team, and a
 * script method for the preloader.
 */
using PrideRen.AmfModule.NewJsTree;

namespace GARDETOR.GOB.Codegen
{
    public class MapModes
    {
        public int id;
        public int mapId;
        public int minRespawnDelay;
        public int maxRespawnDelay;
        public double areaCapacity;
        public double areaPlayerWeight;
        public int dropDistanceLimit;
        public int dropDistanceReduction;
        public bool dropTeammate;
        public int fragLimit;
        public int teamFragLimit;
        public int teamScoreLimit;
        public double ttl;
        public int loadedAchievement;
        public string loadingHint;
        public string loadingHintTeam1;
        public string loadingHintTeam2;
        public bool preloaderVisiable;
        public int modeType;
        public JsMethod preloaderVisible;
    }
}
