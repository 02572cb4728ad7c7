/*
 * Lazily created singleton that tracks the player's main event. It listens to the user event
 * storage, refreshes an EventModel when a main event is added and clears it when the modelled
 * event is removed. Every addition and removal is rebroadcast as EventStarted and EventFinished.
 * Init subscribes to the storage and Deinit detaches. Most queries are derived from the model's
 * decorations: event currency, daily and overall ratings, quest lists, chests and the big-reward
 * and free-chest tasks. Those two tasks stay cached until Clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Контроллер событий в игре
/// </summary>
public class GameEventsController
{
    /// <summary>
    /// Holds the single instance, created on the first read of Get.
    /// </summary>
    private static GameEventsController _instance;

    /// <summary>
    /// Модель текущего активного события
    /// </summary>
    private EventModel _model = new EventModel();

    /// <summary>
    /// Cached content tasks, filled lazily from the decorations and reset to null by Clean so that
    /// a new event's decorations are read again.
    /// </summary>
    private UserTasks _contentBigTask;
    private UserTasks _contentFreeChestTask;

    public GameEventsController()
    {
    }

    public EventModel Model
    {
        get { return _model; }
    }

    /// <summary>
    /// Декорации события
    /// </summary>
    public EventDecorations Decorations
    {
        get { return _model.Decorations; }
    }

    /// <summary>
    /// Событие игрока
    /// </summary>
    public Events Event
    {
        get { return _model.CurrentEvent; }
    }

    /// <summary>
    /// Событие стартовало
    /// </summary>
    public event Action<UserEventData> EventStarted;

    /// <summary>
    /// Событие завершилось
    /// </summary>
    public event Action<UserEventData> EventFinished;

    /// <summary>
    /// Creates the instance on first access. The constructor does not subscribe, so Init still has
    /// to be called.
    /// </summary>
    public static GameEventsController Get
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameEventsController();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Инициализация контроллера событий
    /// </summary>
    public void Init()
    {
        Subscribe();
    }

    public void Deinit()
    {
        Unsubscribe();
    }
    

    /// <summary>
    /// Сброс данных контроллера
    /// </summary>
    public void Clean()
    {
        // Resetting the cached tasks along with the model makes GetContentBigReward and
        // GetContentFreeChest read the next decorations.
        _model.Clear();
        _contentBigTask = null;
        _contentFreeChestTask = null;
    }

    public static Events GetMainEventFirstOrDefault()
    {
        var eventStorage = ContentMap.Instance.eventStorage;
        var contentEvents = eventStorage.GetObjects();
        // Returns the first content event that EventsController classes as main, or null when none
        // is.
        return contentEvents.FirstOrDefault(item => EventsController.Get.IsMainEvent(item));
    }

    /// <summary>
    /// Не обновляется модель с декорациями, если после обновления декорации не поменялись
    /// </summary>
    private bool TryUpdateModel()
    {
        var contentEvent = GetMainEventFirstOrDefault();
        // The model is refreshed from the first main content event, not from the user event that
        // triggered the call.
        var userEventDataChanged = _model.TryUpdate(contentEvent);
        return userEventDataChanged;
    }

    /// <summary>
    /// Подписка на события добавления/удаления события игроку
    /// </summary>
    private void Subscribe()
    {
        var userEventStorage = UserDataMap.Instance.userEventStorage;
        userEventStorage.addedEvent.Subscribe(HandleEventAdded);
        userEventStorage.removedEvent.Subscribe(HandleEventRemoved);
    }

    /// <summary>
    /// Отписка от событий добавления/удаления события игроку
    /// </summary>
    private void Unsubscribe()
    {
        var userEventStorage = UserDataMap.Instance.userEventStorage;
        userEventStorage.addedEvent.Unsubscribe(HandleEventAdded);
        userEventStorage.removedEvent.Unsubscribe(HandleEventRemoved);
    }

    /// <summary>
    /// Only main events refresh the model, but EventStarted fires for every added event. Listeners
    /// therefore filter by event themselves, as EventWindowBase and EventRatingsDataContext do.
    /// </summary>
    private void HandleEventAdded(UserEventData eventData)
    {
        if (IsValidEvent(eventData))
        {
            TryUpdateModel();
        }
        OnEventStarted(eventData);
    }

    private void HandleEventRemoved(UserEventData eventData)
    {
        // The model is cleared only when the removed event is the modelled one, but listeners are
        // notified for any removal. They run after the model has been cleared.
        if (_model.IsEventEquals(eventData))
        {
            Clean();
        }

        OnEventFinished(eventData);
    }


    private static bool IsValidEvent(UserEventData eventData)
    {
        // An event counts as valid when its content definition exists and EventsController classes
        // it as main.
        var contentEvent = eventData.GetEvent();
        return contentEvent != null && EventsController.Get.IsMainEvent(contentEvent);
    }

    /// <summary>
    /// Stays null, and is looked up again on the next call, while decorations are missing.
    /// </summary>
    private UserTasks GetContentBigReward()
    {
        if (_contentBigTask == null)
        {
            var eventDecorations = Decorations;
            if (eventDecorations != null)
            {
                _contentBigTask = eventDecorations.BigReward;
            }
        }
        return _contentBigTask;
    }

    private UserTasks GetContentFreeChest()
    {
        if (_contentFreeChestTask == null)
        {
            var contentTask = GetContentFreeChestInternal();
            _contentFreeChestTask = contentTask;
        }

        return _contentFreeChestTask;
    }

    /// <summary>
    /// Получение позиций валюты события из магазина
    /// </summary>
    private List<MetaItem> GetContentEventMoneyPositionsInternal()
    {
        var contentEventMoney = GetContentEventMoney();
        var storeItemsStorageData = ContentMap.Instance.storeItemsStorage;
        // Collects store items whose item id is the event currency.
        var contentStoreItem = storeItemsStorageData.itemIdIndex.Search(contentEventMoney);

        if (contentStoreItem != null)
        {
            // The bound l is read before anything is appended, so only the items found by currency
            // id have their groups added. The appended group items are not searched again.
            for (int i = 0, l = contentStoreItem.Count; i < l; i++)
            {
                var storeItem = contentStoreItem[i];
                var storeGroupItems = storeItemsStorageData.groupItemIndex.Search(storeItem.id);
                if (storeGroupItems != null && storeGroupItems.Count > 0)
                {
                    contentStoreItem.AddRange(storeGroupItems);
                }
            }
            return contentStoreItem.ConvertAll(storeItem => new MetaItem(storeItem));
        }

        return new List<MetaItem>();
    }

    /// <summary>
    /// Получение данных ежедневных заданий
    /// </summary>
    public List<UserTaskData> GetDailyQuests()
    {
        // Keeps only quests the player has that are neither cancelled nor finished. Content quests
        // with no user task are skipped.
        var result = new List<UserTaskData>();
        var contentDailyQuests = GetContentDailyQuests();
        foreach (var questTask in contentDailyQuests)
        {
            var userTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(questTask.id);
            if (userTask != null && !userTask.cancelled && !userTask.IsFinished)
            {
                result.Add(userTask);
            }
        }
        return result;
    }

    /// <summary>
    /// Получение данных основных заданий игрока
    /// </summary>
    public List<UserTaskData> GetMainQuests()
    {
        // Applies the same filter as GetDailyQuests to the main quest list taken from the
        // decorations.
        var result = new List<UserTaskData>();
        var contentMainQuests = GetContentMainQuests();
        foreach (var questTask in contentMainQuests)
        {
            var userTask = UserDataMap.Instance.userTaskStorage.GetObjectByKey(questTask.id);
            if (userTask != null && !userTask.cancelled && !userTask.IsFinished)
            {
                result.Add(userTask);
            }
        }
        return result;
    }

    public bool HasFinishableQuests()
    {
        // Short-circuits: daily quests are built only when no main quest is finishable.
        return HasFinishableMainQuests() || HasFinishableDailyQuests();
    }

    public bool HasFinishableMainQuests()
    {
        var mainQuests = GetMainQuests();
        foreach (var userTaskData in mainQuests)
        {
            if (userTaskData.IsFinishable)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasFinishableDailyQuests()
    {
        var dailyQuests = GetDailyQuests();
        foreach (var userTaskData in dailyQuests)
        {
            if (userTaskData.IsFinishable)
            {
                return true;
            }
        }
        return false;
    }

    private List<UserTasks> GetContentDailyQuests()
    {
        return EventsController.Get.GetDailyQuests(Decorations);
    }

    private List<UserTasks> GetContentMainQuests()
    {
        return EventsController.Get.GetMainQuests(Decorations);
    }

    public MetaItem GetContentEventMoneyMetaItem()
    {
        // Returns null when the currency id has no item in content.
        var contentEventMoney = GetContentEventMoney();
        var contentEventItem = ContentMap.Instance.itemsStorage.GetObjectByKey(contentEventMoney);
        if (contentEventItem != null)
        {
            return new MetaItem(contentEventItem);
        }
        return null;
    }

    /// <summary>
    /// Получение задания получения большой награды игрока
    /// </summary>
    public UserTaskData GetUserBigReward()
    {
        var eventBigReward = GetContentBigReward();
        if (eventBigReward == null)
        {
            return null;
        }
        // Scans all user tasks for the one whose content task id matches. Returns null when the
        // player lacks that task.
        return UserDataMap.Instance.userTaskStorage.GetObjects().FirstOrDefault(item => item.UserTask.id == eventBigReward.id);
    }

    /// <summary>
    /// Получение задания бесплатного сундука
    /// </summary>
    public UserTaskData GetUserFreeChestTask()
    {
        var freeChestTask = GetContentFreeChest();
        if (freeChestTask == null)
        {
            return null;
        }
        // Same lookup as GetUserBigReward, applied to the free chest task.
        return UserDataMap.Instance.userTaskStorage.GetObjects().FirstOrDefault(item => item.UserTask.id == freeChestTask.id);
    }

    public bool HasMainEvent()
    {
        // Returns true while the model holds event data. This follows the model, not the user
        // event storage.
        var userEventData = GetUserMainEvent();
        return userEventData != null;
    }

    /// <summary>
    /// Получение задания бесплатного сундука
    /// </summary>
    private UserTasks GetContentFreeChestInternal()
    {
        return Decorations != null ? Decorations.FreeChest : null;
    }

    /// <summary>
    /// Возможно ли использовать данный предмет ivent_chest
    /// </summary>
    public bool CanUseItem(UserItemData userItemData)
    {
        var contentItem = new MetaItem(userItemData);
        // The item is usable only when its useCondition passes ElmenexHelpers.IsConditionValid.
        return ElmenexHelpers.IsConditionValid(contentItem.Item.useCondition);
    }

    /// <summary>
    /// Использование предмета ivent_chest
    /// </summary>
    public void UseItem(UserItemData userItemData)
    {
        userItemData.Use("bag");
    }

    public int GetContentEventMoney()
    {
        // Returns 0 when no event is modelled.
        var eventDecorations = _model.Decorations;
        if (eventDecorations != null)
        {
            return eventDecorations.eventMoney;
        }
        return 0;
    }

    public UserEventData GetUserMainEvent()
    {
        return _model.EventData;
    }

    /// <summary>
    /// Получение сундуков игрока
    /// </summary>
    public List<UserItemData> GetUserChests()
    {
        var eventDecorations = _model.Decorations;
        return EventsController.Get.GetUserChests(eventDecorations);
    }

    /// <summary>
    /// Получение игровой валюты из native валюты
    /// </summary>
    public MetaItem GetKeyPrimeItem()
    {
        // Call only while decorations are present, because they are dereferenced directly.
        var eventDecorations = _model.Decorations;
        var storeItemKeyPrime = eventDecorations.BuyKeys;
        return new MetaItem(storeItemKeyPrime);
    }

    /// <summary>
    /// Возвращает призы позиций в таблице за капитальную выплату
    /// </summary>
    public List<EventRewards> GetMainEventRewards()
    {
        // Rewards come from the overall rating, which is null when no decorations are loaded.
        var overallRating = GetOverallRating();
        return EventsController.Get.GetRewards(overallRating);
    }

    /// <summary>
    /// Возвращает информацию о дневной метрике
    /// </summary>
    public UserRatings GetDailyRating()
    {
        var eventDecorations = _model.Decorations;
        if (eventDecorations == null)
        {
            return null;
        }
        // Looks the rating up in content by the decorations' dailyRating id. Returns null without
        // decorations.
        return ContentMap.Instance.userRatings.GetObjectByKey(eventDecorations.dailyRating);
    }

    /// <summary>
    /// Возвращает информацию о капитальной метрике
    /// </summary>
    public UserRatings GetOverallRating(EventDecorations eventDecorationsArg = null)
    {
        // An explicit decorations argument takes precedence over the model's, so callers can query
        // a rating for decorations other than the current event's.
        var eventDecorations = eventDecorationsArg ?? _model.Decorations;
        if (eventDecorations == null)
        {
            return null;
        }
        return ContentMap.Instance.userRatings.GetObjectByKey(eventDecorations.overallRating);
    }

    protected virtual void OnEventStarted(UserEventData eventData)
    {
        // Copying the delegate to a local before the null check avoids a race with unsubscription
        // between the check and the call.
        var handler = EventStarted;
        if (handler != null)
        {
            handler(eventData);
        }
    }

    protected virtual void OnEventFinished(UserEventData eventData)
    {
        var handler = EventFinished;
        if (handler != null)
        {
            handler(eventData);
        }
    }
}
