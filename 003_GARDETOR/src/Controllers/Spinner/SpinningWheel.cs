namespace Controllers.Spinner
{
    /// <summary>
    /// A fair's wheel: spun for the event's money until the user has collected its top reward.
    /// </summary>
    public class SpinningWheel
    {
        public SpinningWheel(Spinners data)
        {
            Data = data;
        }

        public Spinners Data { get; private set; }

        public int Id
        {
            get { return Data.id; }
        }

        public int Order
        {
            get { return Data.id; }
        }

        /// <summary>
        /// Wheels are at the fair while the user has a main event.
        /// </summary>
        public bool IsAvailable()
        {
            return GameEventsController.Get.HasMainEvent();
        }

        /// <summary>
        /// The user collected the wheel's top reward: the wheel's attribute is set.
        /// </summary>
        public bool IsCompleted()
        {
            return !string.IsNullOrEmpty(Data.finishedSpinnerAtr) && UserStorage.Get.CurrentUser.GetAttributeOr(Data.finishedSpinnerAtr, 0) > 0;
        }

        /// <summary>
        /// Not completed, and the user holds the spin's cost in the event's money.
        /// </summary>
        public bool CanSpin()
        {
            return !IsCompleted() && UserMoneyController.Get.GetDetailMoney(GameEventsController.Get.GetContentEventMoney()) >= Data.spinCost;
        }
    }
}
