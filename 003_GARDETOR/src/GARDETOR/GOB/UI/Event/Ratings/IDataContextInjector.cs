/*
 * Two contracts: one injects a data context, either by default or into a given GameObject; the
 * other holds a DataContext of type T.
 */
using UnityEngine;

namespace GARDETOR.GOB.UI.Event.Ratings
{
    public interface IDataContextInjector
    {     
        void InjectDataContext();
        void InjectDataContext(GameObject target);
    }
    public interface IDataContextHandler<T>
    {
        T DataContext { get; set; }
    }
}
