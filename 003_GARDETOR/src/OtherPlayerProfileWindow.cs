/*
 * Opens a window that shows another player's public profile, built from the parameters it was
 * shown with. The static Show methods create the window by its hashed type and pass those
 * parameters on. When the window is shown, OnShow runs Init and then publishes an
 * OtherUserProfileLoadedEvent carrying the player's skin, meta items and selected weapon slot.
 * Init fills the info panel, hides all content panels and builds a two-item left menu whose
 * indices map to content types, opening the item the parameters ask for. The achievement item is
 * drawn faded and cannot be pressed.
 */
using System.Collections.Generic;
using PrideRen.EventModel;
using evbenia.UI;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class OtherPlayerProfileWindow : BaseWindow
{
	/// <summary>
	/// Hash of the window name, computed once; the type property returns it, and Show passes it to
	/// Create to build this window.
	/// </summary>
	public static int windowType = windowTypesHash.GetHash("OtherPlayerProfileWindow");

	[Header("Left Menu")]
	public NestedMenu LeftMenu;

	public PlayerInfoPanel otherProfilePanel;

	public override int type
	{
		get { return windowType; }
	}

	public static void Show(int contentType, UserPubDataVO pubData)
	{
		Show(new OtherPlayerProfileWindowParams(contentType, pubData));
	}

	public static void Show(OtherPlayerProfileWindowParams showParams)
	{
		var window = (OtherPlayerProfileWindow)Create(windowType);

		((BaseWindow)window).Show(showParams);
	}

	protected override void OnShow()
	{
		base.OnShow();
		// Init runs first, so the panel already holds the player's data when the event goes out.
		Init();

		OtherPlayerProfileWindowParams otherPlayerProfileWindowParams =
			(OtherPlayerProfileWindowParams) BoundQueueItem.UserData;

		OtherUserProfileLoadedEventArgs userProfileLoadedEventArgs = new OtherUserProfileLoadedEventArgs();
		userProfileLoadedEventArgs.skinId = otherPlayerProfileWindowParams.userData.skinId;
		userProfileLoadedEventArgs.metaItems = otherPlayerProfileWindowParams.userData.metaItems;
		userProfileLoadedEventArgs.currentWeaponSlot = otherPlayerProfileWindowParams.userData.selectedWeaponSlotId;
		GlobalEvents.GetEvent<OtherUserProfileLoadedEvent>().Publish(userProfileLoadedEventArgs);
	}

	protected override void OnHide(bool forced = true)
	{
		base.OnHide(forced);
	}

	private static class ContentTypes
	{
		public const int Profile = 0;
		public const int Achievement = 1;
	}

	/// <summary>
	/// Maps a menu index to a content type; both map to themselves, so index 1 opens the
	/// achievement panel.
	/// </summary>
	private static readonly Dictionary<int, int> MenuItemToContentType = new Dictionary<int, int>
	{
		{0, ContentTypes.Profile},
		{1, ContentTypes.Achievement}
	};

	private void Init()
	{
		otherProfilePanel.UpdateData(((OtherPlayerProfileWindowParams) BoundQueueItem.UserData).userData);
		ContentWrapperController.DisableAll();

		SetBackButtonLabel(Lang.Text("window.clans_window.profile_info_back"));
		int selectedItem = ContentTypes.Profile;
		if (BoundQueueItem.UserData != null)
		{
			OtherPlayerProfileWindowParams p = (OtherPlayerProfileWindowParams) BoundQueueItem.UserData;
			selectedItem = p.ContentType;
		}

		LeftMenu.Initialize(2,
			delegate(int i, int j, NestedMenuElement element)
			{
				var itemInfo = (IconMenuElement)element;
				int value;
				// An index missing from the map leaves value at 0, which sets the item up as the
				// profile item.
				MenuItemToContentType.TryGetValue(i, out value);

				itemInfo.notificationTypeCheck = NotificationUpdateEvent.NotificationTypes.None;
				itemInfo.IconStateful.SetupState(value);
				itemInfo.IconSprite.MakePixelPerfect();
				itemInfo.notify.alpha = 0;

				switch (value)
				{
					case ContentTypes.Profile:
						itemInfo.Title.text = Lang.Text("window.profile.btn.profile");
						itemInfo.IconStateful.SetupState(ContentTypes.Profile);
						break;
					// Achievements are shown but blocked: half-transparent, with the button and
					// collider off and a coming-soon tooltip added.
					case ContentTypes.Achievement:
						itemInfo.Title.text = Lang.Text("window.profile.menu_achievemnt");
						itemInfo.Button.defaultColor = new Color(itemInfo.Button.defaultColor.r,
							itemInfo.Button.defaultColor.g, itemInfo.Button.defaultColor.b, 0.5f);
						itemInfo.Button.isEnabled = false;
						itemInfo.Button.enabled = false;
						itemInfo.GetComponent<BoxCollider>().enabled = false;
						itemInfo.gameObject.AddComponent<ComingSoonTooltip>();
						itemInfo.IconStateful.SetupState(ContentTypes.Achievement);
						break;
				}

				itemInfo.IsEnabled = true;
			},
			// We've pressed on an icon
			delegate(int i, int j)
			{
				int contentType;
				MenuItemToContentType.TryGetValue(i, out contentType);
				// Pressing the item whose panel is already shown does nothing.
				if (ContentWrapperController.CurrentIndex == contentType)
					return;

				ContentWrapperController.SwitchPanel(contentType, this);
			},
			// OnHeaderChange handler
			delegate(bool isSelected, bool isExpanded, NestedMenuElement element)
			{
				var itemInfo = (IconMenuElement) element;
				if (!itemInfo.IsEnabled)
					return;

				itemInfo.SetSelected(isSelected);
			},
			null,
			selectedItem, // selected
			-1,
			true);
	}
}
