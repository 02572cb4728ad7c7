/*
 * Applies a given IColorStyle to whatever implements this contract.
 */
namespace GARDETOR.GOB.UI.StylizedWidgets
{
    public interface IStyleHandler
    {
        void ApplyStyle(IColorStyle style);
    }
}
