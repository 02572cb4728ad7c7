namespace GARDETOR.GOB.Utility.Pooling
{
    /// <summary>
    /// Интерфейс для вызова методов в случае повторного использования объекта из пула
    /// </summary>
    public interface ICyclicPoolElement
    {
        /// <summary>
        /// Загрузт ли объект в логических целях
        /// </summary>
        bool inUse { get; set; }
        
        /// <summary>
        /// Вызывается перед возвращением обекта в пул
        /// </summary>
        void Clear();
    }
}
