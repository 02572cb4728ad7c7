/*
 * A task type's content record: its title and flags for daily, story and line tasks.
 */
namespace GARDETOR.GOB
{
    public class TaskTypes
    {
        public int id;
        public string title;
        public bool isDaily;
        public bool isAlpha;
        public bool isDailyBonus;
        public bool isStory;
        public bool isLineDaily;
        public bool isLineWins;
    }
}
