/*
 * Builds the rows of an event rating list shown in a recycling scroller. EventRatingData wraps one
 * raw rating entry together with a display index, and EventRatingItem draws one entry per row. An
 * entry with no player data is drawn as a separator row, not a player row. OnLoad stores that
 * choice, and it then decides whether drawing, unload cleanup and the click menu run at all.
 * Clicking a player row opens a popup whose buttons depend on clan membership, party invite rules
 * and friend status. The content controller creates row prefabs and destroys them, and the
 * recycler subclass adds nothing.
 */
using System;
using GI.ControlTools;
using UnityEngine;

public class EventRatingData
{
    /// <summary>
    /// Leaves PlayerRatingData null, so IsEmpty is true and the row renders as a separator.
    /// </summary>
    public EventRatingData() { }

    /// <summary>
    /// designIndex is kept for UpdatePlayerBack, which uses its parity to alternate row
    /// backgrounds.
    /// </summary>
    public EventRatingData( UserRatingsItem rawRaiting, int designIndex )
    {
        PlayerRatingData = rawRaiting.miniData;
        RatingValue = rawRaiting.value;
        PositionInRating = rawRaiting.position;
        DesignIndex = designIndex;
    }

    public ChatDataVO PlayerRatingData { get; private set; }
    public int RatingValue { get; private set; }
    public int PositionInRating { get; private set; }
    public int DesignIndex { get; private set; }
    public bool IsEmpty
    {
        get { return PlayerRatingData == null; }
    }

    /// <summary>
    /// A position of zero or below counts as unranked, and UpdateNumber then shows "--" in place of
    /// a number.
    /// </summary>
    public bool HasPosition
    {
        get { return PositionInRating > 0; }
    }

    /// <summary>
    /// Player rows hash by userId and every empty entry hashes to 0. Equals is not overridden.
    /// </summary>
    public override int GetHashCode()
    {
        return IsEmpty ? 0 : PlayerRatingData.userId;
    }
}

public class EventRatingItem : ScrollerWrapperBase< EventRatingData >, GARDETOR.GOB.UI.StylizedWidgets.IStyleHandler
{
    [SerializeField]
    private Color _userSelfColor;
    [SerializeField]
    private Color _playerBackColor;
    [SerializeField]
    private UISprite _playerBack;
    [SerializeField]
    private UITexture _playerPicture;
    [SerializeField]
    private UIBadgeWidget _playerClan;
    [SerializeField]
    private NTVPictureStack _clanPicture;
    [SerializeField]
    private UILabel _playerName;
    [SerializeField]
    private UITexture _flatPicture;
    [SerializeField]
    private UIBadgeWidget _numberBadge;
    [SerializeField]
    private UISprite _positionBadge;
    [SerializeField]
    private UITexture _eventIcon;
    [SerializeField]
    private UILabel _ratingValueLabel;
    // splitter
    [SerializeField]
    private UIWidget _contentWidget;
    [SerializeField]
    private UIWidget _separatorWidget;

    private bool _isSeparator;
    private GARDETOR.GOB.UI.StylizedWidgets.IColorStyle _colorStyle;

    public override void OnLoad(EventRatingData data)
    {
        base.OnLoad(data);
        // This must be set before UpdateView, because UpdateView, OnUnload and
        // OnActionButtonClicked all branch on it.
        _isSeparator = data.IsEmpty;
        UpdateView();
    }

    public override void OnUnload()
    {
        base.OnUnload();
        // Separator rows never loaded images or emblems, so their cleanup is skipped.
        if (_isSeparator)
        {
            return;
        }

        evbenia.ImageLoader.Cleanup(_playerPicture);
        evbenia.ImageLoader.Cleanup(_flatPicture);
        evbenia.ImageLoader.Cleanup(_eventIcon);
        _clanPicture.Deinit();
    }

    protected override void OnActionButtonClicked()
    {
        base.OnActionButtonClicked();
        if (_isSeparator)
        {
            return;
        }

        ShowContextMenu();
    }

    private void UpdateView()
    {
        ToggleSeparator(_isSeparator);
        if (_isSeparator)
        {
            return;
        }

        UpdatePlayerBack();
        UpdatePlayer();
        UpdateClan();
        UpdateFlag();
        UpdateNumber();
        UpdateEventRatingIcon();
    }

    /// <summary>
    /// Switches between the two layouts by alpha only, and neither widget is deactivated.
    /// </summary>
    private void ToggleSeparator(bool active)
    {
        if (active)
        {
            _separatorWidget.alpha = 1f;
            _contentWidget.alpha = 0f;
        }
        else
        {
            _separatorWidget.alpha = 0f;
            _contentWidget.alpha = 1f;
        }
    }

    private void UpdateEventRatingIcon()
    {
        // The icon comes from the rating of the current game event and not from the row data, so
        // all player rows show the same icon. Only the value label is per row.
        Events es = GameEventsController.Get.Event;

        UserRatings ratings = EventsController.Get.GetEventRating( es );
        evbenia.ImageLoader.SetImage( _eventIcon, ratings.picture, clear: true, localSize: _eventIcon.localSize, checkLoaderContext: true );

        _ratingValueLabel.text = Content.RatingValue.ToString();
    }

    private void UpdateNumber()
    {
        _numberBadge.Text = Content.HasPosition ? Content.PositionInRating.ToString() : "--";
        // The position badge is visible only on the local player's own row.
        _positionBadge.alpha = Content.PlayerRatingData.IsSelf ? 1f : 0f;
    }

    private void UpdateFlag()
    {
        CountriesHelper.LoadFlagInTexture( _flatPicture, Content.PlayerRatingData.selectedCountry,
            CountriesHelper.NoCountryBehaviour.ShowDefault );
    }

    private void UpdateClan()
    {
        UpdateClanPicture();
        UpdateClanName();
    }

    private void UpdateClanPicture()
    {
        // Emblems are initialised only for players in a clan. Without clan info, Init is not
        // called.
        if( Content.PlayerRatingData.clanInfo != null )
        {
            ClanChatDataVO clanData = Content.PlayerRatingData.clanInfo;
            _clanPicture.Init( clanData.Emblems );
        }
    }

    private void UpdateClanName()
    {
        // The NoClan text is used by default. A clan gives the prettified tag and title joined by
        // a single space.
        string clanName = ClanChatDataVO.NoClan;
        if( Content.PlayerRatingData.clanInfo != null )
        {
            ClanChatDataVO clanData = Content.PlayerRatingData.clanInfo;
            clanName = string.Format( "{0} {1}",
                Lang.PrettifyClanTag(clanData.tag ),
                Lang.PrettifyClanName(clanData.title) );
        }

        _playerClan.Text = clanName;
    }

    private void UpdatePlayer()
    {
        Items item = ItemsController.Get.GetItem( Content.PlayerRatingData.avatarId );
        // An avatar id that ItemsController does not find falls back to the default avatar item,
        // so item is used below without a null check.
        if (item == null)//if not found - set default
        {
            item = SkinController.Get.GetDefaultAvatarItem();
        }

        evbenia.ImageLoader.SetImage( _playerPicture, item.pictureAssetName, clear: true, localSize: _playerPicture.localSize, checkLoaderContext: true );

        _playerName.text = Content.PlayerRatingData.nick;
    }

    private void UpdatePlayerBack()
    {
        bool isSelf = Content.PlayerRatingData.IsSelf;

        if( isSelf )
        {
            _playerBack.color = _userSelfColor;
            _playerBack.alpha = 1f;
        }
        else
        {
            _playerBack.color = _playerBackColor;

            // Non-self rows with an even DesignIndex are made transparent, which produces
            // alternating stripes. For example, index 4 gets alpha 0, while index 5 keeps whatever
            // alpha the sprite already has.
            if( Content.DesignIndex % 2 == 0 )
            {
                _playerBack.alpha = 0f;
            }
        }
    }

    private void ShowContextMenu()
    {
        ChatDataVO data = Content.PlayerRatingData;
        // The popup is placed at the avatar's world position and drawn at 0.7 scale.
        Vector2 pos = _playerPicture.transform.position;

        var container = new PopupItemContainer( data, pos, scale: 0.7f)
        {
            ShowVKIcon = false,
        };

        // The profile button is always the first entry.
        container.AddCustomButton(NTVFriendsPopupWindow.CreateShowPlayerProfileButton(data));

        if( data.clanInfo != null )
        {
            container.AddCustomButton( NTVFriendsPopupWindow.CreateShowClanProfileButton( data ) );

            PartyLocator locator = UserStorage.Get.CurrentParty;
            // The party invite is offered only when the check returns Ok and its value is true. An
            // error result adds no button.
            Core.OptionalNamespace.Result< string, bool > canInviteResult = locator.CanInviteToParty( data );
            if( canInviteResult.IsOk )
            {
                Core.OptionalNamespace.Optional< bool > canInvite = canInviteResult.Ok;
                if( canInvite.Value )
                {
                    container.AddCustomButton( NTVFriendsPopupWindow.CreateInviteToGroupButton( data ) );
                }
            }
        }
        else
        {
            ClanViewController currentClanController = UserStorage.Get.CurrentClan;
            // Players without a clan get a clan invite button only when the viewer is a member and
            // leader of a clan and the row is not their own.
            if( data.IsSelf == false && currentClanController.isClanMember && currentClanController.isClanLeader )
            {
                PopupMetaItem inviteAction = NTVFriendsPopupWindow.CreateInviteToClanButton( container.ChatData );
                container.AddCustomButton( inviteAction );
            }
        }

        if( data.IsSelf == false )
        {
            UserFriendData friend = UserDataMap.Instance.userFriendStorage.GetFriend( data.userId );
            // A missing friend entry, or one pending our approval, offers an invite. A confirmed
            // friend offers removal. Any other status adds no friend button.
            if( friend == null || friend.Pending == UserFriendData.FriendPendingStatus.PendingMyApproval )
            {
                container.AddCustomButton( NTVFriendsPopupWindow.CreateInviteToFriends( data ) );
            }
            else if( friend.Pending == UserFriendData.FriendPendingStatus.Confirmed )
            {
                container.AddCustomButton( NTVFriendsPopupWindow.CreateRemoveFromFriends( data ) );
            }
        }
        
        NTVFriendsPopupWindow.Show( container );
    }

    /// <summary>
    /// ApplyStyle stores the style, then recolors at once. Recolor reads Content, so a row needs
    /// loaded player data before a style is applied.
    /// </summary>
    public void ApplyStyle( GARDETOR.GOB.UI.StylizedWidgets.IColorStyle style )
    {
        _colorStyle = style;
        Recolor();
    }

    private void Recolor()
    {
        // The Lead color tints the ordinary background. The Secondary color tints the self color
        // only on the local player's row. UpdatePlayerBack then reapplies the background with the
        // new colors.
        var backColor = _colorStyle.GetColor( ColorStyle.Lead );
        _playerBackColor = UIHelpers.RecolorSolid( _playerBackColor, backColor );

        bool isSelf = Content.PlayerRatingData.IsSelf;
        if( isSelf )
        {
            var userColor = _colorStyle.GetColor( ColorStyle.Secondary );
            _userSelfColor = UIHelpers.RecolorSolid( _userSelfColor, userColor );
        }

        UpdatePlayerBack();
    }
}

public class EventRatingsContentController : ScrollerContentController< EventRatingData >
{
    protected override ScrollerWrapperBase< EventRatingData > CreateItemContainer()
    {
        // Instantiates the row prefab and returns its typed wrapper component for the scroller to
        // fill.
        return GameObject.Instantiate< GameObject >( _itemPrefab ).GetComponent< ScrollerWrapperBase< EventRatingData > >();
    }

    protected override void DestroyItemContainer( ScrollerWrapperBase< EventRatingData > itemContainer )
    {
        UnityEngine.Object.Destroy( itemContainer.gameObject );
    }
}

public class EventRatingsRecycler : ScrollerRecyclerBase< EventRatingData > { }
