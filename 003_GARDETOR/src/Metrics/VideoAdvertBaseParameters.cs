/*
 * Value type holding the context shared by all rewarded video metrics, filled by the adapter and
 * flattened into seven keyed entries.
 */
using System.Collections.Generic;

namespace Metrics
{
    public struct VideoAdvertBaseParameters
    {
        /// <summary>
        /// Set from an integer flag, true only when it equals 1.
        /// </summary>
        public bool AlreadyShown;
        public string Country;
        public string Lang;
        public string AdvertType;
        /// <summary>
        /// Zero when there is no valid current user.
        /// </summary>
        public int PlayerLevel;
        public string Version;
        public string VideoHud;

        public const string AlreadyShown_Key = "advertAlreadyShown";
        public const string Country_Key = "country";
        public const string Lang_Key = "lang";
        public const string AdvertType_Key = "advert_type";
        public const string PlayerLevel_Key = "level";
        public const string Version_Key = "version";
        public const string VideoHud_Key = "video_hud";

        public Dictionary<string, object> ToDictionary()
        {
            // The initializer calls Add, so the seven key constants must stay distinct or
            // construction throws.
            return new Dictionary<string, object>
            {
                { AlreadyShown_Key, AlreadyShown },
                { Country_Key, Country },
                { Lang_Key, Lang },
                { AdvertType_Key, AdvertType },
                { PlayerLevel_Key, PlayerLevel },
                { Version_Key, Version },
                { VideoHud_Key, VideoHud }
            };
        }
    }
}
