namespace PrideRen.EventModel
{
    using System;

    /// <summary>
    /// Thundering a plain data event
    /// </summary>
    /// <typeparam name="TData">data type</typeparam>
    public class DataEventArgs<TData> : EventArgs
    {
        /// <summary>
        /// Set once in the constructor. For a reference type the object's contents can still change
        /// after the event is raised.
        /// </summary>
        private readonly TData value_;

        /// <summary>
        /// Constructor to pack the data for thundering in the event
        /// </summary>
        /// <param name="value">The data being thundered</param>
        public DataEventArgs(TData value)
        {
            this.value_ = value;
        }

        /// <summary>
        /// The data being thundered
        /// </summary>
        public TData Value
        {
            get { return value_; }
        }
    }
}
