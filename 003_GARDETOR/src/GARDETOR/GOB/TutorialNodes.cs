/*
 * A tutorial step's content record: feedback, camera and health settings, tip text and pictures,
 * and tipPics, the ids of tips that Tips looks up.
 */
using System.Collections.Generic;

namespace GARDETOR.GOB
{
    public class TutorialNodes
    {
        public int code;
        public int feedbackType;
        public string dev2label;
        public string noobStep;
        public int successCount;
        public int clientPreset;
        public float cameraRotateDistance;
        public int health;
        public string nick;
        public float feedbackDelay;
        public float minStage;
        public bool needUI;
        public string tipTitle;
        public string tipText;
        public string tipPic;
        public int tipTarget;
        public List<int> tipPics;

        /// <summary>
        /// The content's tips named by tipPics (none without tipPics), in a new list.
        /// </summary>
        public List<TutorialNodeTips> Tips
        {
            // Each id is looked up in the content's tip table, and the list is rebuilt on every
            // read, so changes made to it are not kept.
            get { return (tipPics ?? new List<int>()).ConvertAll(ContentMap.Instance.tutorialNodeTips.GetObjectByKey); }
        }
    }
}
