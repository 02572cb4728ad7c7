/*
 * Renders a chest's possible drops as two aligned label columns: item titles on the left, each
 * item's info formatted through a localized pattern on the right.
 */
using System.Text;
using GARDETOR.GOB;
using UnityEngine;

public class ChestDropInfoView : MonoBehaviour
{
    [SerializeField]
    private UILabel _firstColumnLabel;

    [SerializeField]
    private UILabel _secondColumnLabel;

    private ChestDropInfo _chestDropInfo;

    public ChestDropInfo ChestDropInfo
    {
        get
        {
            return _chestDropInfo;
        }

        set
        {
            // Only a different instance triggers a redraw, so after changing the same object's
            // contents call Refresh directly.
            if (!object.ReferenceEquals(_chestDropInfo, value))
            {
                _chestDropInfo = value;
                Refresh();
            }
        }
    }

    public void Refresh()
    {
        // With no data or no items both columns are blanked, so text from a previously shown chest
        // never remains.
        if (_chestDropInfo == null ||
            _chestDropInfo.items == null ||
            _chestDropInfo.items.Count == 0)
        {
            _firstColumnLabel.text = string.Empty;
            _secondColumnLabel.text = string.Empty;
            return;
        }

        StringBuilder sb = new StringBuilder(_chestDropInfo.items.Count * 32); // по 32 символа - примерно длину строки с названием ресурса
        sb.Length = 0;
        for (int i = 0, count = _chestDropInfo.items.Count; i < count; i++)
            sb.AppendLine(_chestDropInfo.items[i].item.title);
        _firstColumnLabel.text = sb.ToString();

        // Reuses the builder; writing one line per item keeps each info row beside its title.
        sb.Length = 0;
        string format = Lang.Text("widget.chestdrop.infoformat");
        for (int i = 0, count = _chestDropInfo.items.Count; i < count; i++)
            sb.AppendFormat(format, _chestDropInfo.items[i].info).AppendLine();
        _secondColumnLabel.text = sb.ToString();
    }
}
