/*
 * Scrolls a list of content through a fixed set of reusable item containers along one axis,
 * horizontal or vertical. Init spawns the containers, fills them from the start of a circular
 * buffer of the contents and lines them up from the left border. Each frame, Update runs the
 * current ICarouselState and then scales and fades each container by its distance from the local
 * origin. It then moves a container that crossed a border to the opposite end with the next or
 * previous content, and applies at most one queued state. Container input is re-raised through
 * this class's events, and a press queues a fresh DraggingState unless the carousel is blocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class HorizontalCarousel : MonoBehaviour
{
    /// <summary>
    /// Kept in on-screen order along the axis: index 0 is at the left (or top) end, and the drop
    /// methods rotate the list to keep that true.
    /// </summary>
    public List<ItemContainer> ItemContainers { get; private set; }
    public CircleBuffer<IMetaContentData> CircleContents
    {
        get { return _circleContents; }
    }

    public CarouselScrollDirection Direction
    {
        get { return _direction; }
    }

    public List<IMetaContentData> Contents
    {
        get { return _contents; }
    }

    public float PixelCoefficient
    {
        get { return _pixelTransformCoefficient; }
    }

    /// <summary>
    /// Vertical mode reads the y coordinate, and in that mode the left border is the top end, since
    /// items are laid out downward from it.
    /// </summary>
    public float LeftBorder
    {
        get
        {
            switch (_direction)
            {
                case CarouselScrollDirection.Vertical:
                    return _leftBorder.localPosition.y;
                case CarouselScrollDirection.Horizontal:
                    return _leftBorder.localPosition.x;
                default:
                    return _leftBorder.localPosition.x;
            }
        }
    }

    public float RightBorder
    {
        get
        {
            switch (_direction)
            {
                case CarouselScrollDirection.Vertical:
                    return _rightBorder.localPosition.y;
                case CarouselScrollDirection.Horizontal:
                    return _rightBorder.localPosition.x;
                default:
                    return _rightBorder.localPosition.x;
            }
        }
    }

    public float SearchSpeed
    {
        // The tuning factor is multiplied by the span between the borders along the scroll axis.
        // For example, borders at -500 and 500 give 0.05 * 1000 = 50.
        get { return _searchSpeed * Mathf.Abs(RightBorder - LeftBorder); }
    }

    public float InertiaTime
    {
        get { return _inertiaTime; }
    }

    /// <summary>
    /// Every event starts with an empty handler, so raising it needs no null check.
    /// </summary>
    public event Action<ItemContainer> ContentChosen = a => { };

    public event Action<int> CurrentIndexChange = a => { };

    public event Action<bool> Press = a => { };

    public event Action DragStart = () => { };

    public event Action DragEnd = () => { };

    public event Action<Vector2> Dragging = a => { };

    public event Action<ItemContainer> ContainerClick = a => { };

    public enum ItemAlignment
    {
        Left = 0,
        Center,
        Right
    }

    public AnimationCurve SpringStateCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
    public AnimationCurve InertiaStateCurve = new AnimationCurve(new Keyframe(1, 1), new Keyframe(0, 0));
    /// <summary>
    /// With the default curve, an item is fully opaque at the centre and reaches zero alpha at a
    /// normalized distance of 0.7.
    /// </summary>
    public AnimationCurve FadeItemCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.7f, 0));
    public AnimationCurve ScaleItemCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

    /// <summary>
    /// Spacing between neighbouring container centres along the scroll axis, in local units.
    /// </summary>
    [SerializeField]
    private float _itemDistance = 1000;

    private float _searchSpeed = 0.05f;
    [SerializeField] private CarouselScrollDirection _direction;
    [SerializeField]
    private Transform _leftBorder;
    [SerializeField]
    private Transform _rightBorder;
    [SerializeField] private int _containersCount = 5;
    private float _inertiaTime = 0.5f;

    /// <summary>
    /// State changes are queued and applied one per frame at the end of Update, so a state
    /// requested now starts on a later Update.
    /// </summary>
    private Queue<ICarouselState> _pendingStates = new Queue<ICarouselState>();
    private ICarouselState _currentState;

    /// <summary>
    /// Content index shown by the first container. It rises when a container wraps from the left
    /// end to the right, falls in the opposite case, and can go negative.
    /// </summary>
    private int _circleIndex;
    private float _pixelTransformCoefficient;

    private CircleBuffer<IMetaContentData> _circleContents;
    /// <summary>
    /// Update does nothing until Init sets this, and Deinit clears it.
    /// </summary>
    private bool _inited;
    private bool _isBlocked;
    private List<IMetaContentData> _contents;

    private ObjectPool _objectPool;

    #region Input handlers

    private void OnPress(bool isDown)
    {
        Press(isDown);
    }

    private void OnDragStart()
    {
        DragStart();
    }

    private void OnDragEnd()
    {
        DragEnd();
    }

    private void OnDrag(Vector2 delta)
    {
        Dragging(delta);
    }

    #endregion

    private void OnContainerClick(ItemContainer containerClicked)
    {
        ContainerClick(containerClicked);
    }

    private void DestroyItemContainer(ItemContainer itemContainer)
    {
        itemContainer.gameObject.Recycle();
    }

    protected abstract ItemContainer GetItemContainerPrefab();

    public void ContentChosenInvoke(ItemContainer content)
    {
        ContentChosen(content);
    }

    public void ChangeState(ICarouselState state)
    {
        _pendingStates.Enqueue(state);
    }

    /// <summary>
    /// Builds the containers, fills them with buffer entries 0 to count - 1 and queues the first
    /// DraggingState. Deinit must come before a second Init, because Deinit is what unhooks
    /// OnPressed.
    /// </summary>
    public virtual void Init(List<IMetaContentData> contents)
    {
        if (_objectPool == null)
        {
            _objectPool = new ObjectPool();
        }

        // The list is kept by reference, so Deinit's Clear empties the caller's list too.
        _contents = contents;
        _inited = true;
        _circleIndex = 0;
        _pixelTransformCoefficient = UIRoot.GetPixelSizeAdjustment(gameObject);

        ItemContainers = GetContainerItems(_containersCount);
        SubscribeItemContainers(ItemContainers);

        _circleContents = new CircleBuffer<IMetaContentData>(ItemContainers.Count, _contents);
        LoadCircleContentsToItemContainers(_circleContents, ItemContainers);
        // Left alignment starts the first container at the left border, matching a circle index of
        // 0.
        ArrangeItems(ItemContainers, ItemAlignment.Left);

        ChangeState(new DraggingState());
        Press += OnPressed;
    }

    private void SubscribeItemContainers(List<ItemContainer> containers)
    {
        foreach (var container in containers)
        {
            container.DragStart += OnDragStart;
            container.Dragging += OnDrag;
            container.DragEnd += OnDragEnd;
            container.Click += OnContainerClick;
            container.Press += OnPress;
        }
    }

    private void UnsubscribeItemContainers(List<ItemContainer> containers)
    {
        foreach (var container in containers)
        {
            container.DragStart -= OnDragStart;
            container.Dragging -= OnDrag;
            container.DragEnd -= OnDragEnd;
            container.Click -= OnContainerClick;
            container.Press -= OnPress;
        }
    }

    public virtual void Dispose()
    {
        _objectPool.Dispose();
    }

    public virtual void Deinit()
    {
        _inited = false;

        // A null buffer means Init never ran, so there is nothing to undo; _inited is still
        // cleared first.
        if (_circleContents == null)
        {
            return;
        }

        // Containers are unhooked before they go back through Recycle, so a reused one does not
        // raise this carousel's events.
        UnsubscribeItemContainers(ItemContainers);
        for (int i = 0; i < ItemContainers.Count; i++)
        {
            DestroyItemContainer(ItemContainers[i]);
        }
        _circleContents.Clear();
        _contents.Clear();
        ItemContainers.Clear();
        Press -= OnPressed;
    }

    public void ScrollToItem(IMetaContentData metaItem)
    {
        ChangeState(new FindItemStateAdv(metaItem));
    }

    /// <summary>
    /// Moves every container by the same delta along the scroll axis, keeping their spacing.
    /// Crossing a border is handled later by DropItemsOutOfRange in Update.
    /// </summary>
    public void ShiftItems(float deltaPosition)
    {
        for (int i = ItemContainers.Count, j = 0; j < i; j++)
        {
            var scale = ItemContainers[j].transform.localPosition;
            switch (_direction)
            {
                case CarouselScrollDirection.Vertical:
                    scale.y += deltaPosition;
                    break;
                case CarouselScrollDirection.Horizontal:
                    scale.x += deltaPosition;
                    break;
            }

            ItemContainers[j].transform.localPosition = scale;
        }
    }

    /// <summary>
    /// Picks the container whose axis coordinate is closest to the local origin, not to the
    /// midpoint of the borders; on a tie the earlier container wins. Throws when there are no
    /// containers, such as after Deinit.
    /// </summary>
    public ItemContainer GetNearestToCenterItem()
    {
        ItemContainer minItem = null;
        foreach (var item in ItemContainers)
        {
            if (minItem == null)
            {
                minItem = item;
            }
            switch (_direction)
            {
                case CarouselScrollDirection.Vertical:
                    if (Mathf.Abs(item.transform.localPosition.y) < Mathf.Abs(minItem.transform.localPosition.y))
                    {
                        minItem = item;
                    }
                    break;
                case CarouselScrollDirection.Horizontal:
                    if (Mathf.Abs(item.transform.localPosition.x) < Mathf.Abs(minItem.transform.localPosition.x))
                    {
                        minItem = item;
                    }
                    break;
            }
        }
        if (minItem == null)
        {
            throw new Exception("No items found in carousel.");
        }
        return minItem;
    }

    /// <summary>
    /// Order matters: the state moves the items first, so scaling, fading and border checks see
    /// this frame's positions. A queued state replaces the current one only after that.
    /// </summary>
    private void Update()
    {
        if (!_inited)
        {
            return;
        }

        if (_currentState != null)
        {
            _currentState.Update();
        }

        ScaleAndFadeItems();
        DropItemsOutOfRange();

        ChangeStateRoutine();
    }

    private void ChangeStateRoutine()
    {
        if (_pendingStates.Count > 0)
        {
            ChangeStateInternal(_pendingStates.Dequeue());
        }
    }

    /// <summary>
    /// The outgoing state is deinitialised before the new one is handed this carousel.
    /// </summary>
    private void ChangeStateInternal(ICarouselState carouselState)
    {
        if (_currentState != null)
        {
            _currentState.Deinit();
        }

        _currentState = carouselState;
        _currentState.Init(this);
    }

    /// <summary>
    /// In vertical mode, a y above the left (top) border or below the right (bottom) border is out;
    /// in horizontal mode, an x beyond either border is. At most one container is wrapped per side
    /// per frame, so a fast move catches up over several frames.
    /// </summary>
    private void DropItemsOutOfRange()
    {
        var outLeftBorder = false;
        var outRightBorder = false;

        foreach (var container in ItemContainers)
        {
             switch (_direction)
             {
                case CarouselScrollDirection.Vertical:
                     if (container.transform.localPosition.y > LeftBorder)
                     {
                         outLeftBorder = true;
                     }
                     if (container.transform.localPosition.y < RightBorder)
                     {
                         outRightBorder = true;
                     }
                     break;
                case CarouselScrollDirection.Horizontal:
                     if (container.transform.localPosition.x > RightBorder)
                     {
                         outRightBorder = true;
                     }
                     if (container.transform.localPosition.x < LeftBorder)
                     {
                         outLeftBorder = true;
                     }
                     break;
            }
        }

        if (outLeftBorder)
        {
            DropLeftItem();
        }

        if (outRightBorder)
        {
            DropRightItem();
        }

        if (outRightBorder || outLeftBorder)
        {
            // Reports the content index of the middle container. With 5 containers and a circle
            // index of 3, 5 / 2f = 2.5 truncates to 2, so 5 is raised.
            CurrentIndexChange(_circleIndex + (int) (_containersCount / 2f));
        }
    }

    /// <summary>
    /// Normalized distance is the container's distance from the local origin divided by half the
    /// border span, clamped to 0..1. With borders at -500 and 500, an item at x = 250 gets 0.5 and
    /// one at 700 gets 1.
    /// </summary>
    private void ScaleAndFadeItems()
    {
        foreach (var container in ItemContainers)
        {
            var availableWidth = Mathf.Abs((RightBorder - LeftBorder) / 2);
            var distance = 0f;
            switch (_direction)
            {
                case CarouselScrollDirection.Horizontal:
                    distance = Mathf.Abs(container.transform.localPosition.x);
                    break;
                case CarouselScrollDirection.Vertical:
                    distance = Mathf.Abs(container.transform.localPosition.y);
                    break;
            }

            var distanceToDisappear = availableWidth;
            var normalizedDistance = Mathf.Clamp01(distance/distanceToDisappear);

            ApplyScale(container, normalizedDistance);
            ApplyFade(container, normalizedDistance);
        }
    }

    private void ApplyFade(ItemContainer container, float normalizedDistance)
    {
        container.SetAlpha(FadeItemCurve.Evaluate(normalizedDistance));
    }

    private void ApplyScale(ItemContainer container, float normalizedDistance)
    {
        // The curve result is clamped to 0..1, so no curve can scale an item above 1.
        var lerpScale = Mathf.Clamp01(ScaleItemCurve.Evaluate(normalizedDistance));
        container.SetScale(lerpScale);
    }

    /// <summary>
    /// Moves the first container to the end of the list and places it one spacing past the previous
    /// last one, which sits at Count - 2 after the Add.
    /// </summary>
    private void DropLeftItem()
    {
        var itemContainer = ItemContainers[0];
        ItemContainers.Remove(itemContainer);
        ItemContainers.Add(itemContainer);

        switch (_direction)
        {
            case CarouselScrollDirection.Vertical:
                itemContainer.transform.localPosition = new Vector3(0f, ItemContainers[ItemContainers.Count - 2].transform.localPosition.y - _itemDistance, 0);
                break;
            case CarouselScrollDirection.Horizontal:
                itemContainer.transform.localPosition = new Vector3(ItemContainers[ItemContainers.Count - 2].transform.localPosition.x + _itemDistance, 0f, 0);
                break;
        }

        // With a circle index of 0 and 5 containers showing contents 0 to 4, the moved container
        // receives content 5 and the index becomes 1.
        var item = _circleContents.Get(_circleIndex + ItemContainers.Count);
        _circleIndex++;
        itemContainer.Init(item);
    }

    /// <summary>
    /// Mirror of DropLeftItem: the last container goes to the front, one spacing before the
    /// container now at index 1.
    /// </summary>
    private void DropRightItem()
    {
        var itemContainer = ItemContainers[ItemContainers.Count - 1];
        ItemContainers.Remove(itemContainer);
        ItemContainers.Insert(0, itemContainer);

        switch (_direction)
        {
            case CarouselScrollDirection.Vertical:
                itemContainer.transform.localPosition = new Vector3(0f, ItemContainers[1].transform.localPosition.y + _itemDistance, 0);
                break;
            case CarouselScrollDirection.Horizontal:
                itemContainer.transform.localPosition = new Vector3(ItemContainers[1].transform.localPosition.x - _itemDistance, 0f, 0);
                break;
        }

        // The index is lowered before reading, so going from 1 to 0 the front container receives
        // content 0.
        _circleIndex--;
        var item = _circleContents.Get(_circleIndex);
        itemContainer.Init(item);
    }

    private void LoadCircleContentsToItemContainers(CircleBuffer<IMetaContentData> itemContents, List<ItemContainer> itemContainers)
    {
        for (int i = 0; i < itemContainers.Count; i++)
        {
            var metaItem = itemContents.Get(i);
            var itemContainer = itemContainers[i];
            itemContainer.Init(metaItem);
        }
    }

    private List<ItemContainer> GetContainerItems(int count)
    {
        var items = new List<ItemContainer>();
        for (int i = 0; i < count; i++)
        {
            // Each spawned container is reparented and reset to the origin with unit scale;
            // ArrangeItems then sets its place along the axis.
            var item = _objectPool.Spawn(GetItemContainerPrefab().gameObject).GetComponent<ItemContainer>();
            item.transform.SetParent(transform);
            item.transform.localPosition = new Vector3(0f, 0f, 0f);
            item.transform.localScale = new Vector3(1f, 1f, 1f);

            items.Add(item);
        }
        return items;
    }

    /// <summary>
    /// Computes the anchor that the other overload offsets from. Right alignment with a right
    /// border of 2000, 5 containers and a spacing of 1000 gives 2000 - 4 * 1000 = -2000.
    /// </summary>
    private void ArrangeItems(List<ItemContainer> itemContainers, ItemAlignment alignment)
    {
        switch (alignment)
        {
            case ItemAlignment.Left:
                ArrangeItems(itemContainers, LeftBorder);
                break;
            case ItemAlignment.Right:
                var leftEdgeItemContainer = RightBorder - (itemContainers.Count - 1) * _itemDistance;
                ArrangeItems(itemContainers, leftEdgeItemContainer);
                break;
            case ItemAlignment.Center:
                var leftEdgeItemContainerCenter = -(itemContainers.Count - 1) * _itemDistance / 2;
                ArrangeItems(itemContainers, leftEdgeItemContainerCenter);
                break;
        }
    }

    private void ArrangeItems(List<ItemContainer> itemContainers, float anchorPosition)
    {
        for (int i = itemContainers.Count, j = 0; j < i; j++)
        {
            var itemContainerLocalPosition = itemContainers[j].transform.localPosition;

            switch (_direction)
            {
                case CarouselScrollDirection.Vertical:
                    // Container j is centred at `anchor - spacing * j - spacing / 2`, going down.
                    // For example, an anchor of 500 and a spacing of 1000 give centres at 0, -1000
                    // and -2000.
                    itemContainerLocalPosition.y = anchorPosition - _itemDistance * j - _itemDistance / 2;
                    break;
                case CarouselScrollDirection.Horizontal:
                    // Horizontal containers go rightward from the anchor: an anchor of -500 and a
                    // spacing of 1000 give centres at 0, 1000 and 2000.
                    itemContainerLocalPosition.x = anchorPosition + _itemDistance * j + _itemDistance / 2;
                    break;
            }

            itemContainers[j].transform.localPosition = itemContainerLocalPosition;
        }
    }

    /// <summary>
    /// Only a press down queues a new DraggingState, replacing whatever state is running; a release
    /// does nothing here.
    /// </summary>
    private void OnPressed(bool isDown)
    {
        if (_isBlocked)
        {
            return;
        }

        if (isDown)
        {
            ChangeState(new DraggingState());
        }
    }

    /// <summary>
    /// Blocking only stops presses from queuing DraggingState; ChangeState and ScrollToItem still
    /// work.
    /// </summary>
    public void BlockCarousel()
    {
        _isBlocked = true;
    }

    public void UnblockCarousel()
    {
        _isBlocked = false;
    }
}
