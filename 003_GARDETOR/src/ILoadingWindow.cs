using UnityEngine;

/// <summary>
/// Represents main loading window interface.
/// Appearance of loading window can be changed by changing it's atlas.
/// </summary>
public interface ILoadingWindow
{
	/// <summary>
	/// The center label, corner label and spinner are returned separately so each can be restyled
	/// on its own.
	/// </summary>
	UILabel GetCenterLoadingLabel();

	UILabel GetCornerProgressLabel();

	NTVLoadingSpinner GetSpinner();
}
