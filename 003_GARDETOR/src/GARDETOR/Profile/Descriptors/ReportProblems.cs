/*
 * A plain data record of one report problem, held in public fields with no behaviour.
 */
namespace GARDETOR.Profile.Descriptors
{
    public class ReportProblems
    {
        public int id;
        public string title;
        public int code;
        public string label;
    }
}
