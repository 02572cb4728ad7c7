/*
 * Holds an empty Constants class with no members.
 */
namespace PrideRen.StreamSerialization.TreeNodeContainer
{
    public class Constants
    {
    }
}
