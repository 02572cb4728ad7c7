/*
 * Base MonoBehaviour that builds a data context through the subclass's GetDataContext and hands it
 * to the IDataContextHandler<T> component on a target GameObject. Awake makes the target default
 * to this object, and both Start's optional injection and the parameterless InjectDataContext use
 * it. The overload taking a GameObject sends a newly built context to another object.
 */
namespace GARDETOR.GOB.UI.Event.Ratings
{
    using UnityEngine;

    public abstract class DataContextInjector<T> : MonoBehaviour, IDataContextInjector
    {
        [SerializeField]
        private GameObject _target;

        [SerializeField]
        private bool _injectOnStart;

        private void Awake()
        {
            if (_target == null)
            {
                _target = gameObject;
            }
        }

        private void Start()
        {
            if (_injectOnStart)
            {
                InjectDataContext();
            }
        }

        public void InjectDataContext()
        {
            var dataContext = GetDataContext();
            InjectDataContext(_target, dataContext);
        }

        public void InjectDataContext(GameObject target)
        {
            var dataContext = GetDataContext();
            InjectDataContext(target, dataContext);
        }

        protected abstract T GetDataContext();

        protected virtual void InjectDataContext(GameObject target, T dataContext)
        {
            // If the target or the context is null, or the target has no IDataContextHandler<T>,
            // the target is left untouched.
            if (target == null || dataContext == null)
            {
                return;
            }

            var dataContextDestination = target.GetComponent<IDataContextHandler<T>>();
            if (dataContextDestination != null)
            {
                dataContextDestination.DataContext = dataContext;
            }
        }
    }
}
