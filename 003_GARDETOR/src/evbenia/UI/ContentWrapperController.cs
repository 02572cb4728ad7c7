namespace evbenia.UI
{
    /// <summary>
    /// Switches a window's content panels: the NeoContentWrappers under it, by their order. One is
    /// shown at a time; a panel is initialized when shown and terminated when hidden.
    /// </summary>
    public class ContentWrapperController
    {
        private readonly BaseWindow _window;
        private NeoContentWrapper[] _panels;

        public ContentWrapperController(BaseWindow window)
        {
            _window = window;
        }

        /// <summary>The shown panel's index, or -1.</summary>
        public int CurrentIndex { get; private set; } = -1;

        private NeoContentWrapper[] Panels
        {
            get { return _panels ?? (_panels = _window.GetComponentsInChildren<NeoContentWrapper>(true)); }
        }

        public void DisableAll()
        {
            foreach (var panel in Panels)
            {
                panel.Close();
            }
            CurrentIndex = -1;
        }

        /// <summary>Hides the shown panel and shows the owner's panel at the index.</summary>
        public void SwitchPanel(int index, BaseWindow owner)
        {
            if (CurrentIndex >= 0)
            {
                Panels[CurrentIndex].Close();
            }
            CurrentIndex = index;
            Panels[index].Open(owner);
        }
    }
}
