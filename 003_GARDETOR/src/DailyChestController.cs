/*
 * Tracks the user's daily bonus task and sends the request that finishes it, through one lazily
 * created shared instance. Init resolves the rewarded video service, caches the first daily bonus
 * task found in user task storage, and re-caches it on every task list update event until Deinit
 * unsubscribes. TryFinishTask needs a cached task, takes the networking lock, refreshes the cache
 * and sends the finish command, whose callbacks release the lock.
 */
using System;
using GARDETOR.GOB.Ads.RewardedVideo;
using GARDETOR.GOB.Utilities.IoC;

public class DailyChestController
{
    private UserTaskData _dailyChestTask;
    
    private bool _initialized;

    private readonly NetworkingLock _finishTaskLock = new NetworkingLock(3d, 1d);

    private static DailyChestController _instance;
    private RewardedVideoService _rewardedVideoService;

    public DailyChestController()
    {
    }

    public static DailyChestController Get
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DailyChestController();
            }
            return _instance;
        }
    }

    public void Init()
    {
        // Repeated Init calls return here, so the update handler is subscribed only once per
        // Init/Deinit pair.
        if (_initialized)
        {
            return;
        }
        _initialized = true;
        _rewardedVideoService = Container.Instance.Resolve<RewardedVideoService>();
        UpdateTask();
        PrideRen.EventModel.GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Subscribe(UpdateTask);
    }

    public void Deinit()
    {
        _initialized = false;
        PrideRen.EventModel.GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Unsubscribe(UpdateTask);
    }

    public void TryFinishTask()
    {
        if (_dailyChestTask == null)
        {
            return;
        }
        // While an earlier finish request still holds the lock, this call does nothing.
        if (!_finishTaskLock.TryStart(-1d))
        {
            return;
        }
        UpdateTask();
        FinishTask();
    }

    public bool TaskHasCooldown()
    {
        // Uses the cached task from the last UpdateTask, while GetTaskCooldownTime rescans storage
        // instead.
        return _dailyChestTask != null && _dailyChestTask.cdTime > 0;
    }

    public double GetTaskCooldownTime()
    {
        UserTaskData data = GetDailyChestTask();
        if (data != null)
        {
            return data.cdTime;
        }
        return 0;
    }

    public IRewardedVideo GetRewardedVideo()
    {
        return _rewardedVideoService.GetRewardedVideo("dailyChestRewardVideo");
    }

    public UserTaskData GetDailyChestTask()
    {
        UserTaskData result = null;
        // Returns the first entry whose task type is flagged as daily bonus and skips entries with
        // no task or type. Returns null when nothing matches.
        foreach (var item in UserDataMap.Instance.userTaskStorage.GetObjects())
        {
            if (item.UserTask == null ||
                item.UserTask.TaskType == null ||
                !item.UserTask.TaskType.isDailyBonus)
            {
                continue;
            }
            result = item;
            break;
        }
        return result;
    }

    private void FinishTask()
    {
        // Both callbacks passed here stop the lock, so whichever one the command invokes lets a
        // later TryFinishTask send a new request.
        new FinishTaskLuasrvCommand(_dailyChestTask.tplId)
        .PrepareAndSend(treeNode =>
        {
            _finishTaskLock.Stop();
        }, msg =>
        {
            _finishTaskLock.Stop();
        }, null, false);
    }

    private void UpdateTask()
    {
        _dailyChestTask = GetDailyChestTask();
    }
}
