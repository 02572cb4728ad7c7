/*
 * Show parameters for a window: a content type and optional public user data, both set only by the
 * constructor.
 */
using evbenia.UI;

public class OtherPlayerProfileWindowParams : BaseWindowShowParams
{
    public int ContentType
    { get; private set; }

    public UserPubDataVO userData
    { get; private set; }

    public OtherPlayerProfileWindowParams(int contentType, UserPubDataVO userData = null)
    {
        ContentType = contentType;
        this.userData = userData;
    }
}
