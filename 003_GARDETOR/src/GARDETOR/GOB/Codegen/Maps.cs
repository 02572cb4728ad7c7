/*
 * A map's content record: title, scene and bundle to load, icon and preloader asset names, and
 * visibility flags.
 */
namespace GARDETOR.GOB.Codegen
{
    public class Maps
    {
        public int id;
        public string title;
        public string sceneName;
        public string bundle;
        public bool hidden;
        public string assetName;
        public bool isAvailable;
        public string mapIconAssetName;
        public string mapPreloaderAssetName;
    }
}
