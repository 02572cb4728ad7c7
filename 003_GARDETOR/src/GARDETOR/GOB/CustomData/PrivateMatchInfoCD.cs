/*
 * A private match's map mode, pro-play mode, and players keyed by string.
 */
using System.Collections.Generic;

namespace GARDETOR.GOB.CustomData
{
    public class PrivateMatchInfoCD
    {
        public int mapModeId;
        public int proPlayMode;
        public Dictionary<string, PrivateMatchPlayerCD> players;
    }
}
