using System.Collections.Generic;

/// <summary>
/// One grade of an item in the upgrade window: the item, the grade, the skills the item has now and
/// those it has at the grade. Its unique id is the grade.
/// </summary>
public class UpgradeMetaContent : MetaContentDataBase
{
    public static readonly int ItemKey = GenerateUniqueId();
    public static readonly int GradeKey = GenerateUniqueId();
    public static readonly int CurrentSkillsKey = GenerateUniqueId();
    public static readonly int GradeSkillsKey = GenerateUniqueId();

    public UpgradeMetaContent(MetaItem item, int grade, Dictionary<string, double> currentSkills, Dictionary<string, double> gradeSkills)
    {
        _parameters.Add(ItemKey, item);
        _parameters.Add(GradeKey, grade);
        _parameters.Add(CurrentSkillsKey, currentSkills);
        _parameters.Add(GradeSkillsKey, gradeSkills);
    }

    public MetaItem Item
    {
        get { return GetParameter<MetaItem>(ItemKey); }
    }

    public int Grade
    {
        get { return GetParameter<int>(GradeKey); }
    }

    public Dictionary<string, double> CurrentSkills
    {
        get { return GetParameter<Dictionary<string, double>>(CurrentSkillsKey); }
    }

    public Dictionary<string, double> GradeSkills
    {
        get { return GetParameter<Dictionary<string, double>>(GradeSkillsKey); }
    }

    public override int GetUniqueId()
    {
        return Grade;
    }
}
