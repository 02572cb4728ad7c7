/*
 * Deeplink kinds, with None as the default zero value, then Gui and Any.
 */
namespace Deeplinks
{
    public enum DeeplinkType
    {
        None,
        Gui,
        Any
    }
}
