/*
 * A selectable button for one kind value. Init binds the kind, wires the button's click to
 * KindClick and shows badges from the notification hub, while subclasses draw the kind and its
 * selected state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class KindElement<U> : MonoBehaviour, IEquatable<U>
{
    public U ItemVisualKind { get; private set; }
    public event Action<KindElement<U>> KindClick = a => { };
    [SerializeField] UIWidget bangStuff;
    [SerializeField] UILabel bangLabel;
    [SerializeField] UIWidget saleBang;
    [SerializeField] UILabel saleLabel;
    [SerializeField]
    private UIButton _actionButton;
    private INotificationHub _notificationHub;

    protected abstract void InitKindElement(U itemVisualKind);
    public abstract void SetSelectedState(bool selected);
    public abstract bool Equals(U other);

    public void Init(U itemVisualKind, INotificationHub notificationHub)
    {
        _notificationHub = notificationHub;
        ItemVisualKind = itemVisualKind;
        UpdateNotificationBang();
        // EventDelegate.Set replaces the button's onClick handlers, so a reused element does not
        // keep handlers from an earlier Init.
        EventDelegate.Set(_actionButton.onClick, (EventDelegate.Callback)TriggerKindClick);
        InitKindElement(itemVisualKind);
        SetVisibility(true);
    }

    public void SetKindAsWatched()
    {
        // Clears the sale flag, which is the notification keyed by the wrapped kind; the new flag,
        // keyed by the bare kind, is not touched.
        var isNotificationObserver = _notificationHub.HasNotification(new EntityWrapper<U>(ItemVisualKind));
        isNotificationObserver.Set(false);
    }

    public void UpdateNotificationBang()
    {
        // The bare kind marks a new item and the wrapped kind marks a sale. Both badges are hidden
        // by alpha first, and at most one is shown, with new taking precedence.
        var isKindNew = _notificationHub.HasNotification(ItemVisualKind);
        var isSaleSet = _notificationHub.HasNotification(new EntityWrapper<U>(ItemVisualKind));
        var newNotificationAvailable = isKindNew.Get();
        var saleNotificationAavailable = isSaleSet.Get();

        if (bangStuff != null )
        {
            bangStuff.alpha = 0f;
        }
        if (saleBang != null)
        {
            saleBang.alpha = 0f;
        }
        if (newNotificationAvailable && bangStuff != null)
        {
            bangStuff.alpha = 1f;
            bangLabel.text = Lang.Text("window.common.new.label");
        }
        else if (saleNotificationAavailable && saleBang != null)
        {
            saleBang.alpha = 1f;
            saleLabel.text = Lang.Text("window.common.sale.label");
        }
    }

    protected virtual List<MetaItem> GetMetaItemsFromKind(U itemVisualKind)
    {
        return new List<MetaItem>();
    }

    public void TriggerKindClick()
    {
        KindClick(this);
    }

    public void Deinit()
    {
        EventDelegate.Remove(_actionButton.onClick, (EventDelegate.Callback)TriggerKindClick);
        // Leaves the element active, so a recycled one is not still hidden by
        // SetVisibility(false).
        SetVisibility(true);
    }

    public void SetVisibility(bool visibility)
    {
        gameObject.SetActive(visibility);
    }
}
