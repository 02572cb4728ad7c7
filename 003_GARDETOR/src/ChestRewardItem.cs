/*
 * One reward cell showing an icon, a count, a title, subtitles and a live expiry countdown. Both
 * Setup overloads call Reset first to clear what the reused cell last showed, then fill it from an
 * item or a chest reward by type. A positive expireTime makes Update refresh the subtitle every
 * frame from server time. An optional animator is enabled after animatorActivationDelay on each
 * enable and stopped on disable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRen.Net;
using evbenia;
using UnityEngine;

public class ChestRewardItem : MonoBehaviour, IPlainCacheElement
{
    public UIWidget     Wrapper;
    public UISprite     Background;
    public UITexture    Icon;
    public UILabel      Count;

    public UIWidget     SubtitleWidget;
    public UILabel      Title;

    public UILabel      Subtitle;
    public UILabel      MiddleSubtitle;

    public Vector3      CountIconShift;
    public NGUIProxy    TooltipProxy;
    public Vector2      IconMaxSize;
    public List<Renderer> objectsToTurnOffOnEnd;
    public float animatorActivationDelay;
    public Animator animator;

    /// <summary>
    /// Stored by Setup; in the reward overload, order 0 shows the amount granted and higher orders
    /// show the player's current state.
    /// </summary>
    public int Order { get; private set; }

    public bool IsActive
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
    
    /// <summary>
    /// Captured in Awake so Reset can undo the shift that SetCount applies.
    /// </summary>
    private Vector3         _dfltIconPosition;
    /// <summary>
    /// Reset sets it to -1; only a positive value makes UpdateExpireTime write the countdown.
    /// </summary>
    private double          expireTime;
    /// <summary>
    /// Created only when an animator exists; OnDisable cancels it so a pending enable does not fire
    /// after the cell is hidden.
    /// </summary>
    private vp_Timer.Handle _timerHandle;

    #region Unity Routines

    private void Awake()
    {
        _dfltIconPosition = Icon.transform.localPosition;

        if (animator != null)
        {
            // The animator starts off and is only enabled by the delayed timer in OnEnable.
            animator.enabled = false;
            _timerHandle = new vp_Timer.Handle();
        } 
    }

    private void OnEnable()
    {
        if (animator != null)
        {
            vp_Timer.In(animatorActivationDelay,
                () =>
                {
                    animator.enabled = true;
                    animator.Rebind();
                }, _timerHandle);
        }
    }
    
    private void OnDisable()
    {
        if (animator != null)
        {
            _timerHandle.Cancel();
            animator.enabled = false;
        }
    }

    #endregion

    #region Public Methods

    public void Reset()
    {
        Wrapper.alpha = 1;
        Background.color = Color.white;
        Icon.mainTexture = null;
        Icon.transform.localPosition = _dfltIconPosition;
        if (Title != null)
        {
            Title.text = string.Empty;
        }

        Count.text = string.Empty;
        MiddleSubtitle.text = string.Empty;
        SubtitleWidget.alpha = 0;

        expireTime = -1;

        TooltipProxy.OnTooltipAction = null;
        TooltipProxy.OnClickAction = null;

        // Every renderer in objectsToTurnOffOnEnd is deactivated on each reset.
        foreach(var render in objectsToTurnOffOnEnd)
        {
            render.SafeSetActive(false);
        }
    }

    public void Setup(Items item, int count, int order)
    {
        Order = order;
        Reset();

        Background.color = item.QualityColor;
        SetIcon(item.pictureAssetName);

        if (Title != null)
        {
            Title.text = item.TitleColored;
        }

        // Counts above 1 show as "+count"; a single item shows flavour text instead, or an expiry
        // countdown if it has none.
        if (count > 1)
        {
            SetCount(count);
        }
        else
        {
            if (!string.IsNullOrEmpty(item.flavourDescription))
            {
                MiddleSubtitle.text = Lang.Text(item.flavourDescription);
            }
            else
            {
                double value = UserItemsController.Get.GetExpireTimeByItemId(item.id);
                double timeLeft = value - Utils.TimestampServer();

                // The countdown only starts when the item's expiry still lies in the future.
                if (timeLeft > 0)
                {
                    SubtitleWidget.alpha = 1;
                    expireTime = value;
                    UpdateExpireTime();
                }
            }
        }
    }

    public void Setup(ChestRewardVO chestRewardVO, int order)
    {
        Order = order;
        Reset();

        switch (chestRewardVO.Type)
        {
            case ChestRewardVO.Types.ItemGained:
                Background.color = chestRewardVO.Item.QualityColor;
                SetIcon(chestRewardVO.Item.pictureAssetName);

                if (chestRewardVO.Value > 1)
                {
                    SetCount(chestRewardVO.Value);
                }

                BindTooltip(chestRewardVO.Item);

                UserItemData item = UserItemsController.Get.GetUserItemDataByItemId(chestRewardVO.Item.id);
                if (item != null && item.expireTime > 0)
                {
                    SubtitleWidget.alpha = 1;
                    expireTime = item.expireTime;
                    UpdateExpireTime();
                }
                break;
            case ChestRewardVO.Types.ItemProlonged:
                Background.color = chestRewardVO.Item.QualityColor;
                SetIcon(chestRewardVO.Item.pictureAssetName);
                SubtitleWidget.alpha = 1;

                BindTooltip(chestRewardVO.Item);

                // Higher orders show the item's current expiry counting down; order 0 shows the
                // added duration, e.g. "+" followed by the formatted time.
                if (order > 0)
                {
                    UserItemData itemData = UserItemsController.Get.GetUserItemDataByItemId(chestRewardVO.Item.id);
                    if (itemData != null && itemData.expireTime > 0)
                    {
                        expireTime = itemData.expireTime;
                        UpdateExpireTime();
                    }
                }
                else
                {
                    Subtitle.text = string.Format("+{0}", Utils.TimeToString(chestRewardVO.Value));
                }
                break;
            case ChestRewardVO.Types.ItemRefunded:
                Items refundedItem = chestRewardVO.Item;
                int refundedItemCount = 1;

                // An item with a destroy cost is shown as the first cost entry's item: its granted
                // amount at order 0, the player's current count at higher orders.
                if (chestRewardVO.Item.DestroyCost.Count > 0)
                {
                    refundedItem = chestRewardVO.Item.DestroyCost.First().Key;
                    if (order > 0)
                        refundedItemCount = UserItemsController.Get.GetUserItemCount(refundedItem.id);
                    else
                        refundedItemCount = chestRewardVO.Item.DestroyCost.First().Value;
                }
                else if (order > 0)
                {
                    // With no destroy cost, a later-order cell is hidden; order 0 still shows the
                    // item itself.
                    Wrapper.alpha = 0;
                    break;
                }

                BindTooltip(refundedItem);
                Background.color = refundedItem.QualityColor;
                SetIcon(refundedItem.pictureAssetName);

                if (refundedItemCount > 1)
                {
                    // The plus sign is used only at order 0, so the same count reads "+3" there
                    // and "3" elsewhere.
                    SetCount(refundedItemCount, order == 0);
                }

                break;
            default:
                // Reward types other than the three handled are hidden.
                Wrapper.alpha = 0;
                break;
        }
    }

    public void BindTooltip(Items item)
    {
    }

    public void BindClick(Action onClick)
    {
        TooltipProxy.OnClickAction = onClick;
    }

    #endregion

    #region Private Methods

    private void SetCount(int count, bool addPlus = true)
    {
        if (addPlus)
        {
            Count.text = string.Format("+{0}", count);
        }
        else
        {
            Count.text = string.Format("{0}", count);
        }
        // A shown count moves the icon by CountIconShift from its default position.
        Icon.transform.localPosition = _dfltIconPosition + CountIconShift;
    }

    private void SetIcon(string assetPath)
    {
        // A zero IconMaxSize passes no size limit to the loader.
        if (IconMaxSize.magnitude > 0)
        {
            ImageLoader.SetImage(Icon, assetPath, true, true, IconMaxSize);
        }
        else
        {
            ImageLoader.SetImage(Icon, assetPath, true);
        }
    }

    #endregion

    #region Update

    private void Update()
    {
        UpdateExpireTime();
    }

    void UpdateExpireTime()
    {
        if (expireTime > 0)
        {
            // Clamped at 0; after expiry the subtitle is emptied, but expireTime stays positive,
            // so the check repeats each frame.
            double left = Math.Max(0, expireTime - ServiceManager.MainService.GetServerTime());
            if (left > 0)
            {
                Subtitle.text = string.Format("{0}", Utils.TimeToString(left));
            }
            else
            {
                Subtitle.text = string.Empty;
            }
        }
    }
    #endregion
}
