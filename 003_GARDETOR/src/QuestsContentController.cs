using System.Collections.Generic;
using GI.ControlTools;
using UnityEngine;

/// <summary>
/// A scrolled list of quests (QuestMetaItem), one QuestWidget a row.
/// </summary>
public class QuestsContentController : ScrollerContentController<IMetaContentData>
{
    [SerializeField]
    private UIScrollView _scrollView;

    [SerializeField]
    private QuestWidget _questPrefab;

    private void Awake()
    {
        Init();
    }

    public UIScrollView GetScrollView()
    {
        return _scrollView;
    }

    protected override ScrollerWrapperBase<IMetaContentData> CreateItemContainer()
    {
        return Instantiate(_questPrefab);
    }

    protected override void DestroyItemContainer(ScrollerWrapperBase<IMetaContentData> itemContainer)
    {
        Destroy(itemContainer.gameObject);
    }
}

/// <summary>
/// A quest of a quest list: the user's task, whether its row is odd, and the list it scrolls in.
/// </summary>
public class QuestMetaItem : MetaContentDataBase
{
    public static readonly int TaskKey = GenerateUniqueId();
    public static readonly int IsOddKey = GenerateUniqueId();
    public static readonly int ScrollViewKey = GenerateUniqueId();

    public QuestMetaItem(UIScrollView scrollView, UserTaskData task, bool isOdd)
    {
        _parameters.Add(TaskKey, task);
        _parameters.Add(IsOddKey, isOdd);
        _parameters.Add(ScrollViewKey, scrollView);
    }

    public override int GetUniqueId()
    {
        return GetParameter<UserTaskData>(TaskKey).tplId;
    }
}

/// <summary>
/// A quest's row: its title, its progress (or done), odd rows on a darker back.
/// </summary>
public class QuestWidget : ScrollerWrapperBase<IMetaContentData>
{
    [SerializeField]
    private UILabel _title;

    [SerializeField]
    private ItemLineProgressBar _progress;

    [SerializeField]
    private UIWidget _doneMark;

    [SerializeField]
    private UIWidget _oddBack;

    public override void OnLoad(IMetaContentData content)
    {
        base.OnLoad(content);
        var task = content.GetParameter<UserTaskData>(QuestMetaItem.TaskKey);
        _title.text = task.UserTask.title;
        _oddBack.alpha = content.GetParameter<bool>(QuestMetaItem.IsOddKey) ? 1f : 0f;
        _doneMark.alpha = task.IsFinished || task.IsFinishable ? 1f : 0f;
        if (task.ActiveGoal != null)
        {
            _progress.Init((int)task.ActiveGoal.CurrentCount, task.ActiveGoal.MaxCount);
        }
        _progress.SafeSetActive(task.ActiveGoal != null);
    }
}
