/*
 * Packages a spinning wheel and a preview-selection callback the same way, keeping both in fields
 * and adding them to the inherited parameter table under two static keys.
 */
namespace GARDETOR.GOB.UI.Spinner
{
	public class EventSpinnerPreviewMetaItem : MetaContentDataBase
	{
		public static readonly int SpinnerKey = GenerateUniqueId();
		public static readonly int SpinnerSelectedKey = GenerateUniqueId();

		private Controllers.Spinner.SpinningWheel spinner;
		private PreviewWidgetSelectionHandler WidgetSelected;

		public EventSpinnerPreviewMetaItem(Controllers.Spinner.SpinningWheel spinner, PreviewWidgetSelectionHandler PreviewWidgetSelected)
			: base()
		{
			this.spinner = spinner;
			this.WidgetSelected = PreviewWidgetSelected;
			_parameters.Add(SpinnerKey, this.spinner);
			_parameters.Add(SpinnerSelectedKey, this.WidgetSelected);
		}

		public override int GetUniqueId()
		{
			// The id is this instance's own hash code, not derived from the wheel, the callback or
			// the static keys.
			return GetHashCode();
		}
	}
}
