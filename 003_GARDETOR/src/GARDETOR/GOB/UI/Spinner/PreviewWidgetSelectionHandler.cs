/*
 * Callback signature that is passed the SpinnerPreviewWidget that was selected.
 */
namespace GARDETOR.GOB.UI.Spinner
{
    public delegate void PreviewWidgetSelectionHandler(SpinnerPreviewWidget selectedWidget);
}
