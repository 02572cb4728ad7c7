using System.Collections.Generic;

namespace GARDETOR.GOB.Utility.Pooling
{
    /// <summary>
    /// Reuses elements that are not in use, looking round from the last one handed out; grows when
    /// all are taken.
    /// </summary>
    public class CyclicPool<T> where T : class, ICyclicPoolElement, new()
    {
        private readonly List<T> _elements = new List<T>();
        private int _next;

        public T Retain()
        {
            T result = null;
            for (int i = 0; i < _elements.Count && result == null; i++)
            {
                T element = _elements[(_next + i) % _elements.Count];
                if (!element.inUse)
                {
                    result = element;
                }
            }
            if (result == null)
            {
                result = new T();
                _elements.Add(result);
            }
            _next = (_elements.IndexOf(result) + 1) % _elements.Count;
            result.inUse = true;
            return result;
        }

        public void Release(T element)
        {
            element.Clear();
            element.inUse = false;
        }
    }
}
