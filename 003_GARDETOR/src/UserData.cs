using System.Collections.Generic;

public partial class UserData
{
    public int id;
    public int accountId;
    public string nick;
    public string vkId;
    public string fbId;
    public string regLang;
    public string country;
    public string regCountry;
    public string regPlatform;
    public int regTime;
    public string queueId;
    public int loginTime;
    public string selectedCountry;
    public Dictionary<string, bool> flags;
    public Dictionary<string, int> attrs;

    /// <summary>
    /// True once the signed-in user's data has been loaded.
    /// </summary>
    public bool IsValidUser
    {
        get { return id > 0; }
    }

    /// <summary>
    /// The user's attribute of the name, or defaultValue when the user has none.
    /// </summary>
    public int GetAttributeOr(string name, int defaultValue)
    {
        int value;
        return attrs != null && attrs.TryGetValue(name, out value) ? value : defaultValue;
    }

    public bool HaveFlag(string flag)
    {
        bool value;
        return flags != null && flags.TryGetValue(flag, out value) && value;
    }

    public int GetLevel()
    {
        return GetLevel(UserLevelTypes.BASE_LEVEL);
    }

    /// <summary>
    /// The level of the type: the highest step of that level type in UserLevelSteps whose experience
    /// the user's attribute of the type (keyed by the type's id) has reached; 0 before any step.
    /// </summary>
    public int GetLevel(UserLevelTypes type)
    {
        int exp = GetAttributeOr(((int)type).ToString(), 0);
        int level = 0;
        foreach (UserLevelSteps step in ContentMap.Instance.userLevelSteps.GetObjects())
        {
            if (step.levelTypeId == (int)type && step.exp <= exp && step.level > level)
            {
                level = step.level;
            }
        }
        return level;
    }
}
