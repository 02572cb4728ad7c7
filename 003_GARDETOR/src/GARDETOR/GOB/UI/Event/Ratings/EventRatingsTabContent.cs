namespace GARDETOR.GOB.UI.Event.Ratings
{
    using System;
    using System.Collections.Generic;
    using PrideRen.StreamSerialization.TreeNodeContainer;
    using UnityEngine;

    public class EventRatingsTabContent : TabContent, IDataContextHandler<EventRatingsDataContext>
    {
        /// <summary>
        /// Time limit for the ratings request lock, so a request with no answer does not block
        /// later ones forever.
        /// </summary>
        private const int GetRatingsTimeout = 30;

        [SerializeField]
        private EventRatingsContentController _ratingsContentController;

        [SerializeField]
        private EventRewardsContentController _rewardsContentController;

        [SerializeField]
        private UILabel _noRatingsText;

        [SerializeField]
        private UILabel _rewardsTitleText;

        /// <summary>
        /// Prevents overlapping ratings requests while the tab keeps toggling visible.
        /// </summary>
        private readonly NetworkingLock _getRatingsLock = new NetworkingLock(GetRatingsTimeout);

        /// <summary>
        /// Инициализация
        /// </summary>
        public override void Init()
        {
            _rewardsTitleText.text = Lang.Text("window.event.main.rewards");

            _rewardsContentController.Init();
            // Rewards load once in Init; the leaderboard loads lazily when the tab first becomes
            // visible.
            var rewards = DataContext.GetRewards();
            if (rewards != null)
            {
                _rewardsContentController.Reload(rewards);
            }

            DataContext.RatingEventFinished += HandleRatingEventFinished;
        }

        /// <summary>
        /// Деинициализация
        /// </summary>
        public override void Deinit()
        {
            _ratingsContentController.Deinit();
            _rewardsContentController.Deinit();
            
            DataContext.RatingEventFinished -= HandleRatingEventFinished;
            DataContext.Dispose();
        }

        /// <summary>
        /// Устанавливает видимость контента окна. Если контент видим, запрашивает список лидеров, если он, конечно, ещё не запрошен
        /// </summary>
        public override void SetVisible(bool visible)
        {
            base.SetVisible(visible);

            if (visible)
            {
                TryRequestRatings();
            }
        }

        [ContextMenu("HandleRatingEventFinished")]
        private void HandleRatingEventFinished()
        {
            // When the event ends the list is cleared and the "no ratings" text is shown.
            var ratingData = new List<EventRatingData>();
            ReloadContent(ratingData);

            // Releasing the lock lets the next show send a fresh request.
            _getRatingsLock.Stop();
        }

        /// <summary>
        /// Запрашивает список с лидерами, если таковой не запрашивается в данный момент
        /// </summary>
        private void TryRequestRatings()
        {
            if (!_getRatingsLock.TryStart())
            {
                return;
            }

            RequestRatings();
        }

        /// <summary>
        /// Делает запрос на получение списка лидеров
        /// </summary>
        private void RequestRatings()
        {
            GetRatingData(HandleRatingsDataReceived);
        }

        /// <summary>
        /// Обработчик получения списка лидеров. Перезагружает контент с полученным списком
        /// </summary>
        /// <param name="ratingData">Полученный список лидеров</param>
        private void HandleRatingsDataReceived(List<EventRatingData> ratingData, EventRatingData myRatingData)
        {
            ReloadContent(ratingData, myRatingData);
        }

        /// <summary>
        /// Перезагружает контент со всеми нюансами. Сначала деинициализирует, чтобы сбросить контроллируемые объекты, потом обновляет текст «рейтинги не найдены», инициализирует, чтобы установить контент, соответствующий рейтингу юзера, и только потом грузит под него список рейтингов
        /// </summary>
        /// <param name="ratingData">Список рейтингов, под который перезагружаем контент</param>
        /// <param name="myRatingData">Рейтинг юзера</param>
        private void ReloadContent(List<EventRatingData> ratingData, EventRatingData myRatingData = null)
        {
            // Deinit comes first to reset objects the previous list left behind, and Init comes
            // before Reload so the rows are set up for the user's own rating.
            _ratingsContentController.Deinit();

            UpdateNoRatingsText(ratingData);

            _ratingsContentController.Init(myRatingData);
            _ratingsContentController.Reload(ratingData);
        }

        /// <summary>
        /// Обновлет текст «рейтинги не найдены» в зависимости от количества полученных рейтингов. Если рейтинги есть, текст «рейтинги не найдены» не должен отображаться, если нет, то должен
        /// </summary>
        /// <param name="ratingData">Списки рейтингов для продливки</param>
        private void UpdateNoRatingsText(List<EventRatingData> ratingData)
        {
            var hasRatingsData = ratingData != null && ratingData.Count > 0;
            _noRatingsText.SetVisible(!hasRatingsData);

            if (!hasRatingsData)
            {
                // Reads DataContext.Rating directly, so an empty context makes this throw when the
                // list is empty.
                _noRatingsText.text = DataContext.Rating.noRatingsDescription;
            }
        }

        /// <summary>
        /// Запрашивает список лидеров. После получения списка обрабатывает его
        /// </summary>
        /// <param name="callback">Что делать, когда список будет получен</param>
        private void GetRatingData(Action<List<EventRatingData>, EventRatingData> callback)
        {
            if (callback == null)
            {
                return;
            }

            var rating = DataContext.Rating;
            // Asks for places up to the rating's maximum place; the null second callback means a
            // failed request never reaches this handler.
            new GetRatingListCommand(rating.id, true, rating.GetMaxPlace()).PrepareAndSend(treeNode =>
            {
                var ratingResponse = GetRatingListCommand.Parse(treeNode);

                var ratingsList = GetRatingsList(ratingResponse);
                var myRating = CreateMyRating(ratingResponse);
                callback(ratingsList, myRating);
            }, null);
        }

        private static EventRatingData CreateMyRating(UserRatingsResponse userRatingResponse)
        {
            EventRatingData myRating = null;
            if (userRatingResponse.myRatingObject != null)
            {
                // The user's own row uses the response's place as its design index, not a counter.
                myRating = CreateRating(userRatingResponse.myRatingObject, userRatingResponse.place);
            }

            return myRating;
        }

        /// <summary>
        /// Создает список рейтингов с добавлением разделителей
        /// </summary>
        /// <param name="ratingResponse">Ответ с изначальным списком рейтингов</param>
        /// <returns>Готовый список рейтингов</returns>
        private static List<EventRatingData> GetRatingsList(UserRatingsResponse ratingResponse)
        {
            var ratingsList = new List<EventRatingData>();
            var data = ratingResponse.data;
            if (data == null || data.Count == 0)
            {
                return ratingsList;
            }

            // Sorting by position in place changes the response list; gaps are found by comparing
            // neighbours.
            data.Sort((r1, r2) => r1.position.CompareTo(r2.position));
            var previousUserEventPosition = data[0].position;
            var designIndex = 1;
            foreach (var userEvent in data)
            {
                var userEventPosition = userEvent.position;
                // Positions that are not consecutive get a separator row, and numbering restarts
                // from 1. For example, positions 1, 2, 3, 10, 11 give rows 1, 2, 3, separator, 1,
                // 2.
                var hasPlaceGap = Math.Abs(userEventPosition - previousUserEventPosition) > 1;
                const int DesignStepIndex = 1;
                if (hasPlaceGap)
                {
                    designIndex = DesignStepIndex;
                    var gapRating = CreateRatingSeparator();
                    ratingsList.Add(gapRating);
                }

                var rating = CreateRating(userEvent, designIndex++);
                ratingsList.Add(rating);

                previousUserEventPosition = userEventPosition;
            }

            return ratingsList;
        }

        private static EventRatingData CreateRating(UserRatingsItem rawRating, int designIndex)
        {
            return new EventRatingData(rawRating, designIndex);
        }

        private static EventRatingData CreateRatingSeparator()
        {
            // The parameterless constructor marks the row as a separator.
            return new EventRatingData();
        }

        public EventRatingsDataContext DataContext { get; set; }
    }
}
