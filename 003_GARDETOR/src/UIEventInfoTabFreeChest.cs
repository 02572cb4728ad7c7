/*
 * Feeds the sibling HalloFreeChestWidget with the main event's free chest task and the video chest
 * reward from the event decorations, passing null for the reward when there are no decorations. It
 * refreshes when enabled and on every task list update while enabled, subscribing in OnEnable and
 * unsubscribing in OnDisable.
 */
using PrideRen;
using PrideRen.EventModel;
using UnityEngine;

[RequireComponent(typeof(HalloFreeChestWidget))]
public class UIEventInfoTabFreeChest : MonoBehaviour
{
    private HalloFreeChestWidget _freeChest;

    void Awake()
    {
        _freeChest = GetComponent<HalloFreeChestWidget>();
    }

    private void OnEnable()
    {
        UpdateContent();
        GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Subscribe(GlobalEvents_UserTaskListUpdatedEvent);
    }

    private void OnDisable()
    {
        GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Unsubscribe(GlobalEvents_UserTaskListUpdatedEvent);
    }

    private void GlobalEvents_UserTaskListUpdatedEvent()
    {
        UpdateContent();
    }
    private void UpdateContent()
    {
        _freeChest.Setup(GetMainEventTask(), GetMainEventOfferReward());
    }

    private UserTaskData GetMainEventTask()
    {
        return GameEventsController.Get.GetUserFreeChestTask();
    }

    private OfferRewards GetMainEventOfferReward()
    {
        EventDecorations decorations = GameEventsController.Get.Decorations;
        return decorations != null ? decorations.RewardVideoChest : null;
    }
}
