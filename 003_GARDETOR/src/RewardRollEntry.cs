using System;
using UnityEngine;
using PrideRen.ResourceSystem;

#pragma warning disable 0108
#pragma warning disable 1591

/// <summary>
/// Виджет отвечает за показ выпавшего приза.
/// </summary>
public partial class RewardRollEntry : PlainCacheWidget {
    /// <summary>
    /// Название вознаграждения.
    /// </summary>
    public UILabel TitleLabel;
    /// <summary>
    /// Значение вознаграждения.
    /// </summary>
    public UILabel ValueLabel;
    /// <summary>
    /// Кнопка крутки.
    /// </summary>
    public UIButton ActionButton;

    /// <summary>
    /// Действие при нажатии.
    /// </summary>
    private Action _onClick;
    /// <summary>
    /// Установщик действия при нажатии.
    /// </summary>
    private EventDelegate _clickDelegate;
    /// <summary>
    /// Карта приза.
    /// </summary>
    private RewardCardObject _rewardCard;
    private FightStatRoll _roll;

    /// <summary>
    /// Вызыван ли метод крутки. Работает только по первому вызову!
    /// </summary>
    private bool _didRoll;

    /// <summary>
    /// Было ли нажатие временно заблокировано.
    /// </summary>
    public bool IsClickBlocked { get; set; }

    void Awake() {
        if (ActionButton != null) {
            _clickDelegate = new EventDelegate(OnClickCallback);
            EventDelegate.Set(ActionButton.onClick, _clickDelegate);
        }
    }

    void OnDestroy() {
        _rewardCard = null;
    }

    private void OnClickCallback() {
        if (IsClickBlocked) {
            return;
        }

        // A click never marks the entry as rolled, so it can roll again until DoRoll(true) or
        // SetupItem is called.
        DoRoll(false);
    }

    public void DoRoll(bool doMark) {
        if (_roll != null && !_didRoll) {
            // The entry's Order is passed to the roll to identify which card was rolled.
            _roll.Roll(Order);
            if (doMark) {
                _didRoll = true;
            }
        }
    }

    #region Titles

    private string Title {
        set {
            if (TitleLabel != null) {
                TitleLabel.text = value;
            }
        }
    }

    private string Value {
        set {
            if (ValueLabel != null) {
                ValueLabel.text = value;
            }
        }
    }

    #endregion

    /// <summary>
    /// Был ли вызван метод крутки.
    /// </summary>
    public bool DidRoll {
        get { return _didRoll; }
    }

    /// <summary>
    /// Привязка карты приза.
    /// </summary>
    public void BindCard(RewardCardObject rewardCard) {
        _rewardCard = rewardCard;
    }

    /// <summary>
    /// Заполнить информацию о призовой карте.
    /// </summary>
    /// <param name="item">Приз.</param>
    /// <param name="count">Количество.</param>
    /// <param name="isReward">Это ли награда.</param>
    public void SetupItem(MetaItem item, int count, bool isReward) {
        // Filling in a prize marks the entry as rolled, so later clicks will not roll it again.
        _didRoll = true;

        string itemCount = null;
        // Money always shows its count with a sign, for example "+50" with a currency suffix.
        // Other items show a count only when it is above 1.
        if (count > 0) {
            if (item.Item.isMoney()) {
                var moneyTypeDescription = ContentMap.Get.moneyTypesStorage
                    .GetObjects().Find(money => money.itemId == item.TemplateID);
                var currencySuffix = moneyTypeDescription.TextLiteral;
                if (!string.IsNullOrEmpty(currencySuffix)) {
                    itemCount = string.Format("{0:+#;-#;0} {1}" , count, currencySuffix);
                }
                else {
                    itemCount = string.Format("{0:+#;-#;0}", count);
                }
            } else if (count > 1) {
                itemCount = string.Format("{0:+#;-#;0}", count);
            }
        }

        Title = item.Title;
        Value = itemCount;

        var itemIconPath = item.DropIcon;
        RSHelper.LoadTexture(gameObject, itemIconPath, (Texture2D texture, UnityHelpers.StrictVector2? originalSize) => {
            // The texture loads later, and the card may be unbound by then, so the null check
            // skips the show.
            if (_rewardCard != null) {
                if (isReward) {
                    _rewardCard.ShowReward(texture);
                }
                else {
                    _rewardCard.ShowItem(texture);
                }
            }
        });
    }

    /// <summary>
    /// Задать ролл, к которому будет привязана эта запись.
    /// </summary>
    public void SetupRoll(FightStatRoll roll) {
        _roll = roll;
    }
}
