namespace Controllers.Spinner
{
    public class DefaultSpinningWheelFactory
    {
        /// <summary>
        /// The wheel of the content, or null when the content has no items for it.
        /// </summary>
        public SpinningWheel Create(Spinners data)
        {
            bool hasItems = ContentMap.Instance.spinnerItems.GetObjects().Exists(item => item.spinnerId == data.id);
            return hasItems ? new SpinningWheel(data) : null;
        }
    }
}
