/*
 * Builds the challenge tab of the current event: a ChallengePanel for the event's challenge task,
 * and a scrolling list of every user task in the event's challenge task group. Init subscribes to
 * buff, task list, quest and user attribute updates and then refreshes once. Each of those events
 * triggers a full Refresh that rebuilds both parts. Deinit unsubscribes the same four handlers and
 * releases the panel's picture, so Init and Deinit must be called in pairs to avoid leaving
 * handlers subscribed.
 */
using PrideRen;
using PrideRen.EventModel;
using GARDETOR.GOB.UI.Spinner;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GARDETOR.GOB.UI
{
    public class EventChallengeTabContent : TabContent
    {
        [SerializeField]
        private ChallengePanel _challengePanel = null;

        [SerializeField]
        private QuestsContentController _questsContentController = null;

        private EventDecorations _eventDecorations;
        private UserTaskData _challengeTask;

        public override void Init()
        {
            GlobalEvents.GetEvent<UserBuffListUpdatedEvent>().Subscribe(OnUserBuffListUpdatedEvent);
            GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Subscribe(OnUserTaskListUpdated);
            GlobalEvents.GetEvent<QuestUpdateEvent>().Subscribe(OnQuestUpdateEvent);
            GlobalEvents.GetEvent<UpdateUserAttrEvent>().Subscribe(OnUserAttrEventUpdated);
            Refresh();
        }

        public override void Deinit()
        {
            _challengePanel.Deinit();
            GlobalEvents.GetEvent<UserBuffListUpdatedEvent>().Unsubscribe(OnUserBuffListUpdatedEvent);
            GlobalEvents.GetEvent<UserTaskListUpdatedEvent>().Unsubscribe(OnUserTaskListUpdated);
            GlobalEvents.GetEvent<QuestUpdateEvent>().Unsubscribe(OnQuestUpdateEvent);
            GlobalEvents.GetEvent<UpdateUserAttrEvent>().Unsubscribe(OnUserAttrEventUpdated);
        }
        
        private void InitTaskList(EventDecorations eventDecoration)
        {
            List<IMetaContentData> tasksInGroup = new List<IMetaContentData>();
            // Tasks are filtered by group id and ordered with unfinished ones first, since false
            // sorts before true. OrderBy is stable, so storage order is kept within each part.
            var tasks = UserDataMap.Instance.userTaskStorage.GetObjects().Where(x => x.UserTask.typeId == eventDecoration.challengeTaskGroup).OrderBy(x => x.IsFinished);
            // The flag alternates per item, starting with false for the first row.
            bool isOddQuest = false;
            foreach (UserTaskData userTaskData in tasks)
            {
                tasksInGroup.Add(new QuestMetaItem(_questsContentController.GetScrollView(), userTaskData, isOddQuest));
                isOddQuest = !isOddQuest;
            }
            _questsContentController.Reload(tasksInGroup);
        }

        private void Refresh()
        {
            _eventDecorations = GameEventsController.Get.Decorations;

            if (_eventDecorations != null)
            {
                // The challenge task is looked up by the decoration's key. If storage has no such
                // task, the panel receives null and hides itself.
                _challengeTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(_eventDecorations.challengeUserTask);
                _challengePanel.Init(_challengeTask);
                InitTaskList(_eventDecorations);
            }
            else
            {
                Logs.Add("Trying refresh EventChallengeTabContent with null EventDecorations", LoggerLevel.ERROR);
            }
        }

        private void OnUserBuffListUpdatedEvent()
        {
            Refresh();
        }
        private void OnUserTaskListUpdated()
        {
            Refresh();
        }
        private void OnQuestUpdateEvent(int id)
        {
            Refresh();
        }
        private void OnUserAttrEventUpdated(UserData userData)
        {
            Refresh();
        }
    }
}
