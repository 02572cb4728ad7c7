using System.Collections.Generic;

/// <summary>
/// The user's skills.
/// </summary>
public static class SkillsController
{
    /// <summary>
    /// The skills in the lobby by code: each skill's base value with the skills of the items the
    /// user wears added.
    /// </summary>
    public static Dictionary<string, double> GetCurrentLobbySkills()
    {
        var skills = new Dictionary<string, double>();
        foreach (Skills skill in ContentMap.Instance.skills.GetObjects())
        {
            skills[skill.code] = skill.baseValue;
        }
        foreach (MetaItem item in UserItemsController.Get.GetMetaItemsByPlace(UserItemsController.Doll))
        {
            foreach (var skill in item.VisualSkills)
            {
                skills[skill.Key] = skills.Extract<string, double>(skill.Key) + skill.Value;
            }
        }
        return skills;
    }
}
