/*
 * A plain data record of one profile statistic, held in public fields with no behaviour.
 */
namespace GARDETOR.Profile.Descriptors
{
    public class ProfileStatistics
    {
        public int id;
        public int order;
        public string attr;
        public bool isItemAttr;
        public double counterFactor;
        public string counterFormat;
    }
}
