/*
 * Lets the player pick one option from a list ordered by Order. Setup stores and sorts the entries
 * and shows the first one, while SetEntry changes the current entry, updates the label and runs
 * the onChange delegates. Setup must receive a non-empty list before clicks do anything and before
 * SetEntry(int) can be used.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using evbenia;

/// <summary>
/// Context button that maintains a list of options it can select from,
/// and sends a callback to whoever registers with it, when it was selected.
/// </summary>
public class UIContextButton : MonoBehaviour
{
	public UIWidget Wrapper;
	public UIButton Button;
	public UILabel Text;
	public UIWidget OpenPin;

    /// <summary>
    /// True only after Setup got a non-empty list; the click handler returns early until then.
    /// </summary>
    bool _isReady = false;
    List<Entry> _entries;
    
    public List<EventDelegate> onChange = new List<EventDelegate>();
    
    public Entry CurrentEntry { get; private set; }
    
    void Awake()
    {
        EventDelegate.Set(Button.onClick, OnButtonClick);
    }
    
	public class Entry
	{
	    public Entry(int order, string text, System.Object payload)
	    {
	        Order = order;
            Text = text;
            Payload = payload;
	    }

        public int    Order;
	    public string Text;
	    public System.Object Payload;
    }

    public void Setup(List<Entry> entries)
    {
        if (entries == null || entries.Count == 0)
        {
            _isReady = false;
            Text.text = null;
            CurrentEntry = null;
            return;
        }

        _isReady = true;
        _entries = entries;
        // Sorts the caller's own list in place, so entries with orders 3, 1, 2 make the Order 1
        // entry current.
        _entries.Sort((x, y) => x.Order.CompareTo(y.Order));
        // Unlike SetEntry, this initial selection does not run onChange.
        CurrentEntry = _entries[0];
        Text.text = _entries[0].Text;
    }

	public void SetEntry(Entry entry)
	{
	    CurrentEntry = entry;
	    Text.text = entry.Text;
	    ExecuteOnChange();
	}

    public void SetEntry(int index)
    {
        // Throws if Setup never stored a list or if index is outside it.
        CurrentEntry = _entries[index];
        Text.text = CurrentEntry.Text;
        ExecuteOnChange();
    }

    void OnButtonClick()
    {
        if (!_isReady)
            return;
        
        var actionList = new List<ContextMenuData.ActionListData>();
        for (int i = 0, n = _entries.Count; i < n; ++i)
        {
            var entry = _entries[i];
            // entry is declared inside the loop, so each action's closure selects its own entry
            // rather than the last one.
            actionList.Add(new ContextMenuData.ActionListData(entry.Text, () => { SetEntry(entry); }));
        }
    }

    protected void ExecuteOnChange()
    {
        if (EventDelegate.IsValid(onChange))
            EventDelegate.Execute(onChange);
    }
}
