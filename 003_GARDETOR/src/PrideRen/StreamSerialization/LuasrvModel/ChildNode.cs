namespace PrideRen.StreamSerialization.LuasrvModel
{
    /// <summary>
    /// A link in a model's list of children.
    /// </summary>
    public class ChildNode<TC, TI>
    {
        public LuasrvModel<TC, TI> model;
        public ChildNode<TC, TI> Next;
    }
}
