using Cheats;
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

    private const string WidgetFolder = "UI/Cheats/";

    private ICheat _cheat;

    /// <summary>Shows the panel with the cheat opened in it.</summary>
    public static void Show(ICheat cheat)
    {
        var panel = (CheatPanel)Create(windowType);
        panel._cheat = cheat;
        panel.Show(null, null);
    }

    protected override void OnShow()
    {
        _cheat.Open(this);
    }

    /// <summary>The panel's widget of the type, made from its prefab the first time, shown.</summary>
    public T ShowWidget<T>() where T : MonoBehaviour
    {
        var widget = GetComponentInChildren<T>(true);
        if (widget == null)
        {
            widget = Instantiate(Resources.Load<GameObject>(WidgetFolder + typeof(T).Name), transform).GetComponent<T>();
        }
        widget.gameObject.SetActive(true);
        return widget;
    }

    public void OnClose()
    {
        TryHide();
    }
}
