/*
 * A plain data record of one report template, held in public fields with no behaviour.
 */
namespace GARDETOR.Profile.Descriptors
{
    public class ReportTemplates
    {
        public int id;
        public int problem;
        public string subject;
        /// <summary>
        /// Unlike the string title of a report problem, a template's title is an int.
        /// </summary>
        public int title;
        public bool error;
        public bool defaultTpl;
    }
}
