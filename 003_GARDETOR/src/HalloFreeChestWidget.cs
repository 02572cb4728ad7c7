using UnityEngine;

/// <summary>
/// The event's free chest: its task, opened (finished) once the task is reached, a countdown while
/// the task cools down, and the reward that a video gives.
/// </summary>
public class HalloFreeChestWidget : MonoBehaviour
{
    [SerializeField]
    private UILabel _title;

    [SerializeField]
    private FastAndFuriousButton _openButton;

    [SerializeField]
    private RemainingTimeView _cooldownTimer;

    [SerializeField]
    private UILabel _videoRewardLabel;

    /// <summary>
    /// With no task the chest's parts are hidden; with no video reward its label is.
    /// </summary>
    public void Setup(UserTaskData freeChestTask, OfferRewards videoReward)
    {
        _title.SafeSetActive(freeChestTask != null);
        _openButton.SafeSetActive(freeChestTask != null && freeChestTask.IsFinishable);
        _cooldownTimer.SafeSetActive(freeChestTask != null && freeChestTask.IsCooldown);
        _videoRewardLabel.SafeSetActive(videoReward != null);
        if (videoReward != null)
        {
            _videoRewardLabel.text = videoReward.title;
        }
        if (freeChestTask == null)
        {
            return;
        }
        _title.text = freeChestTask.UserTask.title;
        _cooldownTimer.ExpireTime = freeChestTask.cdTime;
        _openButton.Click = () => new FinishTaskLuasrvCommand(freeChestTask.tplId).PrepareAndSend();
    }
}
