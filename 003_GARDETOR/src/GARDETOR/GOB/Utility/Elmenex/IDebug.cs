using System.Collections.Generic;

namespace GARDETOR.GOB.Utility.Elmenex
{
    /// <summary>
    /// An object that writes itself to the log as indented lines rather than by ToString.
    /// </summary>
    public interface IDebug
    {
        List<DebugLine> ToDebug(int depth);
    }
}
