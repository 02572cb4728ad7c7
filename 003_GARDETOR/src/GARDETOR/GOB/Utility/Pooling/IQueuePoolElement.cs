using GARDETOR.GOB.UI;
using UnityEngine;

namespace GARDETOR.GOB.Utility.Pooling
{
    /// <summary>
    /// Интерфейс для элемента пула очереди
    /// </summary>
    public interface IQueuePoolElement
    {
        /// <summary>
        /// Логика перед выдачей элемента из пула
        /// </summary>
        void OnSpawn();

        /// <summary>
        /// Логика перед возвращением элемента в пул
        /// </summary>
        void OnDespawn();
    }
}
