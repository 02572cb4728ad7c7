using System.Collections.Generic;

/// <summary>
/// How many times the player played each map mode, by map mode id.
/// </summary>
public class MapModeRateData
{
    public Dictionary<int, int> PlayCountByMapModeId;
}
