/*
 * Content record of fight-wide settings held only as public fields, with no logic of its own.
 */
using System.Collections.Generic;

public class FightSettings
{
    public int overDamage;
    public int pingTimeout;
    public int syncWaitCnt;
    public float slowLoadingTime;
    public int slowLoadingRAM;
    public float slowLoadingProgress;
    public float slowLoadingMaxTime;
    /// <summary>
    /// Integer-to-integer map, left null when the content gives no value.
    /// </summary>
    public Dictionary<int, int> beltUses;
    public string pickupItemPrefab;
    public double nextAutoMMTimeout;
    /// <summary>
    /// Integer key to a string value each, null when absent.
    /// </summary>
    public Dictionary<int, string> cpPointSounds;
    public string modelPrefabPath;
    public double warmupTime;
    public bool fairplayEnabled;
    public string fairPlayHealthIcon;
    public string fairPlayArmorIcon;
    public string fairPlayGradeIcon;
}
