/*
 * Holds one grade of an item: its grade number, experience, upgrade costs, skill maps, weapon id,
 * perks and an upgrade condition as a JsMethod. It also carries or-prefixed title, picture,
 * prefab, asset, quality and colour fields.
 */
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree;

public class ItemGrades
{
    public int id;
    public int itemId;
    public int grade;
    public int exp;
    public Dictionary<int, int> upgradeCosts;
    public Dictionary<string, double> skills;
    public Dictionary<string, double> skillsK;
    public int weaponId;
    public List<int> perksGrade;
    public Dictionary<string, int> interfacePerksSkills;
    public bool orCrucialGrade;
    public string orTitle;
    public string orPictureAssetName;
    public string orPictureLockAssetName;
    public string orPrefab;
    public int orQuality;
    public string orAssetName;
    public string orPrefabFP;
    public string orAssetNameFP;
    public string orVisualColor;
    public JsMethod upgradeCondition;
}
