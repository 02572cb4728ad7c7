namespace PrideRen.StreamSerialization.LuasrvModel
{
    /// <summary>
    /// A keyed tree of server values: each model holds its key, its value container and a linked
    /// list of child models.
    /// </summary>
    public class LuasrvModel<TC, TI>
    {
        public string Key;
        public TC Container;
        public ChildNode<TC, TI> Childs;

        private ChildNode<TC, TI> _lastChild;

        public LuasrvModel(string key, TC container)
        {
            Key = key;
            Container = container;
        }

        /// <summary>
        /// The child with the given key, or null.
        /// </summary>
        public LuasrvModel<TC, TI> this[string key]
        {
            get
            {
                for (ChildNode<TC, TI> child = Childs; child != null; child = child.Next)
                {
                    if (child.model.Key == key)
                    {
                        return child.model;
                    }
                }
                return null;
            }
        }

        public void Add(LuasrvModel<TC, TI> child)
        {
            var node = new ChildNode<TC, TI> { model = child };
            if (_lastChild == null)
            {
                Childs = node;
            }
            else
            {
                _lastChild.Next = node;
            }
            _lastChild = node;
        }
    }
}
