/*
 * Lists the fader variants: default, bottom and character.
 */
namespace evbenia.UI
{
    public enum FaderTypes
    {
        Default,
        Bottom,
        Character
    }
}
