/*
 * Receives the text messages written to a script context's log, one at a time.
 */
namespace PrideRen.AmfModule.NewJsTree.Logging
{
    public interface IJsLog
    {
        void Add(string message);
    }
}
