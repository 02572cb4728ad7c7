using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A tooltip of a store item: its title and its skills, each with its difference to another
/// item's skill when compared. It starts hidden.
/// </summary>
public class ShopTooltipController : MonoBehaviour
{
    public UILabel title;
    public UILabel skills;

    public bool IsVisible
    {
        get { return gameObject.activeSelf; }
    }

    /// <summary>
    /// The item shown; 0 while hidden.
    /// </summary>
    public int ItemId { get; private set; }

    /// <summary>
    /// The skills of the item shown, by skill code.
    /// </summary>
    public Dictionary<string, double> cachedJsTreeValues { get; private set; }

    private void Awake()
    {
        HideTooltip();
    }

    public void ShowTooltip(int storeItemId)
    {
        ShowTooltip(storeItemId, null, false);
    }

    public void ShowTooltip(int storeItemId, Dictionary<string, double> compareValues, bool compare)
    {
        var item = new MetaItem(StoreItemsController.Get.GetStoreItem(storeItemId));
        ItemId = item.TemplateID;
        cachedJsTreeValues = item.VisualSkills;
        title.text = item.TitleStore;
        skills.text = string.Join("\n", cachedJsTreeValues.Select(skill => SkillLine(skill.Key, skill.Value, compare ? compareValues : null)));
        gameObject.SetActive(true);
    }

    private static string SkillLine(string code, double value, Dictionary<string, double> compareValues)
    {
        double other;
        string line = code + " " + value;
        return compareValues != null && compareValues.TryGetValue(code, out other) && other != value ? line + " (" + (value - other).ToString("+0.##;-0.##") + ")" : line;
    }

    public void HideTooltip()
    {
        ItemId = 0;
        gameObject.SetActive(false);
    }
}
