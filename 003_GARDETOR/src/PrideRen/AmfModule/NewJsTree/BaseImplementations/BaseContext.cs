using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree.Logging;

namespace PrideRen.AmfModule.NewJsTree.BaseImplementations
{
    public abstract class BaseContext : IContext
    {
        public IContentProvider Content { get; set; }

        public IJsLog Log { get; set; }

        /// <summary>
        /// Named values kept for the script; ClearVars empties them.
        /// </summary>
        public IDictionary<string, object> Members { get; set; }

        public object Object { get; set; }

        public object Initial { get; set; }

        public object Activator { get; set; }

        public double Time { get; set; }

        public string Error { get; set; }

        public void ClearVars()
        {
            if (Members != null)
            {
                Members.Clear();
            }
        }

        /// <summary>
        /// A new context of the same kind.
        /// </summary>
        protected abstract IContext CreateNewContext();
    }
}
