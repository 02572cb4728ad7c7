/*
 * Carries one quality tier to an arsenal wrapper: the quality, its items, the object pool that
 * item views spawn from, and the panel that owns them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArsenalInteractiveData
{
    public ArsenalInteractiveData(ItemQualities kind, List<ArsenalMetaItem> content, ObjectPool initedPool, ArsenalVisualPanelBox panelBox)
    {
        Kind = kind;
        Content = content;
        InitedPool = initedPool;
        PanelBox = panelBox;
    }

    public ItemQualities Kind { get; private set; }

    public List<ArsenalMetaItem> Content { get; private set; }

    public ObjectPool InitedPool { get; private set; }

    public ArsenalVisualPanelBox PanelBox { get; private set; }
}
