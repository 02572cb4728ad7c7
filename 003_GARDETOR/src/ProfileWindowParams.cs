/*
 * Show parameters for the profile window, carrying a content type fixed at construction.
 */
#pragma warning disable 0108
#pragma warning disable 1591

public partial class ProfileWindowParams : evbenia.UI.BaseWindowShowParams {
    public ProfileWindowParams(int contentType) {
        ContentType = contentType;
    }

    public int ContentType { get; private set; }
}
