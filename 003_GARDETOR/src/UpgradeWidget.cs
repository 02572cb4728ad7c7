using System;
using UnityEngine;

/// <summary>
/// A grade in the upgrade carousel: its number and whether the item has reached it, is at it, or
/// what reaching it costs. A click chooses it.
/// </summary>
public class UpgradeWidget : ScrollerContainerBase
{
    [SerializeField]
    private UILabel _gradeLabel;
    [SerializeField]
    private UILabel _stateLabel;
    [SerializeField]
    private UIWidget _picture;

    public event Action<UpgradeWidget> Clicked = delegate { };

    public void SetPictureVisibility(bool visible)
    {
        _picture.alpha = visible ? 1f : 0f;
    }

    protected override void HandleShow(IMetaContentData metaContentData)
    {
        var content = (UpgradeMetaContent)metaContentData;
        MetaItem item = content.Item;
        _gradeLabel.text = Lang.Format("window.upgrade.grade", content.Grade);
        if (item.IsOwned && content.Grade <= item.GradeNumber)
        {
            _stateLabel.text = Lang.Text(content.Grade == item.GradeNumber ? "window.upgrade.current" : "window.upgrade.reached");
            return;
        }
        ItemGrades grade = item.Grades.Find(g => g.grade == content.Grade);
        _stateLabel.text = grade == null || grade.upgradeCosts == null ? string.Empty : MetaItem.CostText(grade.upgradeCosts);
    }

    protected override void HandleHide()
    {
        SetPictureVisibility(true);
    }

    private void OnClick()
    {
        Clicked(this);
    }
}
