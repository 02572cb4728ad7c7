/*
 * Exposes an IColorStyle, the type that IStyleHandler.ApplyStyle accepts.
 */
namespace GARDETOR.GOB.UI.StylizedWidgets
{
    public interface IStyleDataSource
    {
        IColorStyle ColorStyle { get; }
    }
}
