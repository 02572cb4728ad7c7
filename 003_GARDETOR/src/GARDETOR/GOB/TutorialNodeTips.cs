/*
 * One tutorial tip: its picture, preset and alignment, keyed by id.
 */
namespace GARDETOR.GOB
{
    public class TutorialNodeTips
    {
        public int id;
        public string tipPic;
        public int preset;
        public int alignment;
    }
}
