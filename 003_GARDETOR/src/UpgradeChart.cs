/*
 * Lists the chosen grade's skills in one label, a line each, and lets its button toggle that
 * label; the visible flag persists across Init and Deinit, so each grade shown keeps the last
 * choice.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The stats of the chosen grade: each of its skills, with the item's value now where it differs.
/// Its button shows and hides them (StatVisibilityChange).
/// </summary>
[RequireComponent(typeof(UIAnimationController))]
public class UpgradeChart : MonoBehaviour
{
    [SerializeField]
    private UILabel _statsLabel;
    [SerializeField]
    private FastAndFuriousButton _statsButton;

    private bool _statsVisible;

    public event Action<bool> StatVisibilityChange = delegate { };

    public void Init(IMetaContentData metaContentData)
    {
        var content = (UpgradeMetaContent)metaContentData;
        var stats = new StringBuilder();
        foreach (var skill in content.GradeSkills)
        {
            double current;
            // A skill the item lacks leaves current at 0, so its line reads "0 > 5"; with current
            // 3 and grade 5 it ends "3 > 5", and with both at 5 just "5".
            content.CurrentSkills.TryGetValue(skill.Key, out current);
            stats.Append(Lang.Text("skill." + skill.Key, false, false, skill.Key)).Append(' ')
                .Append(current == skill.Value ? Number(skill.Value) : Number(current) + " > " + Number(skill.Value)).Append('\n');
        }
        // Drops the last line's newline.
        _statsLabel.text = stats.ToString().TrimEnd('\n');
        _statsButton.Click = () => SetStatsVisible(!_statsVisible);
        SetStatsVisible(_statsVisible);
    }

    private static string Number(double value)
    {
        // Invariant culture keeps 1.5 from showing as "1,5" on some locales.
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public void Deinit()
    {
        _statsLabel.text = string.Empty;
        _statsButton.ClearAllHandlers();
    }

    private void SetStatsVisible(bool visible)
    {
        _statsVisible = visible;
        _statsLabel.alpha = visible ? 1f : 0f;
        StatVisibilityChange(visible);
    }
}
