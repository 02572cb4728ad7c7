/*
 * Holds a static TimeSinceStart value that only this assembly can set.
 */
namespace PrideRen.Utils
{
    public class SafeTime
    {
        public static double TimeSinceStart { get; internal set; }

        public SafeTime ()
        {}
    }

}
