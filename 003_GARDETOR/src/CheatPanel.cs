using evbenia.UI;
using UnityEngine;

public class CheatPanel : BaseWindow
{
    /// <summary>
    /// The window type id is the hash of "CheatPanel", shared by all instances.
    /// </summary>
    public static int windowType = windowTypesHash.GetHash("CheatPanel");
    public override int type { get { return windowType; } }

    public UIScrollView     scroller;
    public UIGrid           grid;
    public GameObject       button;
}
