/*
 * Fills a panel for one user task with its picture, its title, the progress of its active goal,
 * and either an earned-reward widget or the progress bar. Init hides the whole panel when given
 * null, and Deinit releases the loaded picture.
 */
using PrideRen;
using evbenia;
using UnityEngine;

namespace GARDETOR.GOB.UI
{
    public class ChallengePanel : MonoBehaviour
    {
        [SerializeField]
        private UITexture _picture = null;

        [SerializeField]
        private UILabel _title = null;

        [SerializeField]
        private ItemLineProgressBar _progress = null;

        [SerializeField]
        private UIWidget _earnedWidget = null;
        [SerializeField]
        private UILabel _earned = null;
        [SerializeField]
        private UILabel _puzzlesCollected = null;
        private UserTaskData _userTaskData;

        public void Init(UserTaskData taskData)
        {
            _userTaskData = taskData;

            gameObject.SafeSetActive(_userTaskData != null);

            if (_userTaskData != null)
            {
                var picAsset = _userTaskData.UserTask.pictureAsset;
                
                ImageLoader.SetImage(_picture, picAsset);

                _title.text = _userTaskData.UserTask.title;

                if (_userTaskData.ActiveGoal != null)
                {
                    // CurrentCount is truncated to int. When there is no active goal, the bar
                    // keeps whatever values it had before.
                    _progress.Init((int)_userTaskData.ActiveGoal.CurrentCount, _userTaskData.ActiveGoal.MaxCount);
                }
                // A positive reachTime shows the earned widget and hides the progress bar; zero or
                // less does the opposite.
                var showEarnedWidget = _userTaskData.reachTime > 0;
                _earnedWidget.SafeSetActive(showEarnedWidget);
                _progress.SafeSetActive(!showEarnedWidget);
            }
            _earned.text = Lang.Text("window.earnedreward");
            _puzzlesCollected.text = Lang.Text("window.puzzles_collected");
        }


        public void Deinit()
        {
            ImageLoader.Cleanup(_picture);
        }
    }
}
