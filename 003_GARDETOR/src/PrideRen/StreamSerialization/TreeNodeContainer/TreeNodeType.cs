namespace PrideRen.StreamSerialization.TreeNodeContainer
{
    public enum TreeNodeType
    {
        /// <summary>
        /// An empty node, standing in for a value that is not there.
        /// </summary>
        TnNULL,
        TnBOOL,
        TnINT,
        TnDOUBLE,
        TnSTRING,
        TnLIST,
        TnDICTIONARY,

        String = TnSTRING,
        DOUBLE = TnDOUBLE,
    }
}
