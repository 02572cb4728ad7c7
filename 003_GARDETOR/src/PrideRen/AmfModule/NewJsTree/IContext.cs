using PrideRen.AmfModule.NewJsTree.Logging;

namespace PrideRen.AmfModule.NewJsTree
{
    /// <summary>
    /// What a script is evaluated against: the object it looks at, the time of the evaluation, the
    /// content it may read and the first error it met.
    /// </summary>
    public interface IContext
    {
        IContentProvider Content { get; set; }

        IJsLog Log { get; set; }

        object Object { get; set; }

        object Initial { get; set; }

        object Activator { get; set; }

        double Time { get; set; }

        string Error { get; set; }

        void ClearVars();
    }
}
