/*
 * Builds the context-menu entries offered for a player, each entry pairing a label and color with
 * a callback that takes that player's UserPubDataVO. The shared singleton creates every entry
 * once. GetUserActionList takes a GeneralContext snapshot from user storage and the window
 * manager, then appends the moderation and clan entries whose conditions hold. Callers show the
 * returned entries and invoke Call with the chosen player's data as payload; ListData forwards it
 * to the subclass's OnCall.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using evbenia.UI;

public class ContextMenuData
{
	private static ContextMenuData _instance = null;
	
	/// <summary>
	/// Base of all menu entries: it holds the label and color, and Call routes to the overridable
	/// OnCall, which does nothing at this level.
	/// </summary>
	public abstract class ListData
	{
		public string Text { get; private set; }
		public Color Color { get; private set; }
		
		public ListData(string text, Color color)
		{
			this.Text = text;
			this.Color = color;
		}
		public override string ToString()
		{
			return Text ?? string.Empty;
		}

		public void Call(object payload = null)
		{
			OnCall(payload);
		}
		protected virtual void OnCall(object payload)
		{
		}
	}
	public class ActionListData : ListData
	{
		public Action Callback { get; private set; }
		
		public ActionListData(string text, Action callback, Color color) : base(text, color)
		{
			this.Callback = callback;
		}
		/// <summary>
		/// Entries built without a color use the blue style.
		/// </summary>
		public ActionListData(string text, Action callback) : this(text, callback, GameColors.BlueStyle.Color)
		{
		}
		
		/// <summary>
		/// Runs the parameterless callback and ignores the payload; a null callback turns Call into
		/// a no-op.
		/// </summary>
		protected override void OnCall(object payload)
		{
			if(this.Callback != null) {
				this.Callback();
			}
		}
		public override string ToString()
		{
			return Text ?? string.Empty;
		}
	}
	public class ActionListData<T> : ListData where T : class
	{
		public Action<T> Callback { get; private set; }
		
		public ActionListData(string text, Action<T> callback, Color color) : base(text, color)
		{
			this.Callback = callback;
		}
		public ActionListData(string text, Action<T> callback) : this(text, callback, GameColors.BlueStyle.Color)
		{
		}

		/// <summary>
		/// The payload is cast with 'as', so a payload of another type, or none, reaches the
		/// callback as null rather than throwing.
		/// </summary>
		protected override void OnCall(object payload)
		{
			if(this.Callback != null) {
				this.Callback(payload as T);
			}
		}
		public override string ToString()
		{
			return Text ?? string.Empty;
		}
	}
	/// <summary>
	/// Entry whose callback receives the target player's public data; the constructor without a
	/// color inherits the blue default.
	/// </summary>
	public class UserListData : ActionListData<UserPubDataVO>
	{
		public UserListData(string text, Action<UserPubDataVO> callback) : base(text, callback)
		{
		}
		public UserListData(string text, Action<UserPubDataVO> callback, Color color) : base(text, callback, color)
		{
		}
	}

	/// <summary>
	/// Every returned list refers to these shared instances rather than to new entries.
	/// </summary>
	private UserListData MuteItem = new UserListData(Lang.Text("ui.context.mute"), (UserPubDataVO pubData) => {}, GameColors.GrayStyle.Color);
	private UserListData ComplainItem = new UserListData(Lang.Text("ui.context.complain"), (UserPubDataVO pubData) => {}, GameColors.GrayStyle.Color);
	
	private UserListData InviteToParty = new UserListData(Lang.Text("ui.context.party.invite"), (UserPubDataVO pubData) => {});
	private UserListData RemoveFromParty = new UserListData(Lang.Text("ui.context.party.remove"), (UserPubDataVO pubData) => {});
	private UserListData RemoveFromPartySelf = new UserListData(Lang.Text("ui.context.party.remove_self"), (UserPubDataVO pubData) => {});
	private UserListData ChangeLeaderParty = new UserListData(Lang.Text("ui.context.party.change_leader"), (UserPubDataVO pubData) => {});
	
	private UserListData GetClanInfo = new UserListData(Lang.Text("ui.context.party.get_clan_data"), (UserPubDataVO pubData) => {
		GeneralContext context = GetContext(pubData);
		if(!context.isValid) {
			return;
		}
	});
	
	/// <summary>
	/// Sends a clan invite for the target player through the current clan's invite action.
	/// </summary>
	private UserListData InviteToClan = new UserListData(Lang.Text("ui.context.clan.invite_to_clan"), (UserPubDataVO pubData) => {
		UserStorage.Get.CurrentClan.invite.Do(new ClanInviteData(pubData, true));
	}, GameColors.GreenStyle.Color);
	
	/// <summary>
	/// Removes the target only when they are found among the current clan's members; otherwise
	/// nothing happens.
	/// </summary>
	private UserListData RemoveFromClan = new UserListData(Lang.Text("ui.context.clan.remove_from_clan"), (UserPubDataVO pubData) => {
		ClanMember clanMember = UserStorage.Get.CurrentClan.GetMemberByUserId(pubData.userId);
		if(clanMember != null) {
			UserStorage.Get.CurrentClan.removeMember.Do(clanMember);
		}
	}, GameColors.RedStyle.Color);
	
	/// <summary>
	/// The leader assignment is given the member's id, not the user id.
	/// </summary>
	private UserListData ChangeClanLeader = new UserListData(Lang.Text("ui.context.clan.change_clan_leader"), (UserPubDataVO pubData) => {
		ClanMember clanMember = UserStorage.Get.CurrentClan.GetMemberByUserId(pubData.userId);
		if(clanMember != null) {
			UserStorage.Get.CurrentClan.assignLeader.Do(clanMember.id);
		}
	}, GameColors.GrayStyle.Color);
	
	/// <summary>
	/// Creates the instance on first access; the entry fields, including their Lang.Text labels,
	/// are built at that moment and reused by every later list.
	/// </summary>
	public static ContextMenuData Get 
	{
		get 
		{
			if(_instance == null) {
				_instance = new ContextMenuData();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Snapshot of the local user and window state that decides which entries apply; a default
	/// value has isValid false and every other field empty.
	/// </summary>
	struct GeneralContext
	{
		public bool isValid;
		public UserData localUser;
		public bool notMe;
		public WindowQueueItem topWindow;
		public bool isLobby;
		public bool hasProfileishWindows;
		public bool hasClanishWindows;
		public bool yourClan;
		
		public ClanViewController clanController;
		public ClanMember clanMember;
	}
	
	private static GeneralContext GetContext(UserPubDataVO pubData)
	{
		GeneralContext context = new GeneralContext();
		
		UserData localUser = UserStorage.Get.CurrentUser;
		// A zero target id, no logged-in user or no clan controller returns the invalid default,
		// so GetUserActionList returns an empty list.
		if(pubData.userId == 0 || localUser == null || localUser.clanController == null) {
			return context;
		}

		context.isValid = true;
		context.localUser = UserStorage.Get.CurrentUser;
		context.notMe = !(context.localUser.id == pubData.userId);
		context.topWindow = WindowManager.Get.TopWindow;
		context.isLobby = WindowManager.Get.HasShownWindow(NTVLobbyWindow.windowType);
		// True only when the topmost window is another player's profile window.
		context.hasProfileishWindows = context.topWindow != null && context.topWindow.Settings.WindowType == OtherPlayerProfileWindow.windowType;
		context.hasClanishWindows = false;
		context.clanController = context.localUser.clanController;
		// Null when the target is not a member of the local user's clan.
		context.clanMember = context.localUser.clanController.GetMemberByUserId(pubData.userId);
		// Both sides need clan data: a local clan id of 7 and a target clan id of 7 give true, and
		// a target with no clanInfo gives false.
		context.yourClan = context.localUser.clanData != null && pubData.clanInfo != null && context.localUser.clanData.id == pubData.clanInfo.clanId;
		
		return context;
	}
	/// <summary>
	/// Returns a new list on each call, empty when the context is invalid; entries stay in the
	/// order they are added.
	/// </summary>
	public List<UserListData> GetUserActionList(UserPubDataVO pubData)
	{
		List<UserListData> result = new List<UserListData>();
		GeneralContext context = GetContext(pubData);
		
		if(!context.isValid) {
			return result;
		}

		// Moderation entries appear only for other players and only in debug builds; the mute
		// entry also needs the local user to be a moderator.
		if(context.notMe && GameManager.IS_DEBUG) {
			if(context.localUser.IsModerator) {
				result.Add(MuteItem);
			}
			result.Add(ComplainItem);
		}
		
		AddClanActions(result, context, pubData);
		return result;
	}
	
	private void AddPartyActions(List<UserListData> result, GeneralContext context, UserPubDataVO pubData)
	{
		if(!pubData.isInParty) {
			result.Add(InviteToParty);
		}
		
		PartyMember leader = null;
		PartyMember self = null;
		
		List<PartyMember> partyData = UserStorage.Get.CurrentParty.GetPartyMembersData();
		for(int i = 0; i < partyData.Count; i++) {
			PartyMember partyMemberData = partyData[i];
			if(partyMemberData.isLeader) {
				leader = partyMemberData;
			}
			if(partyMemberData.chatData.nick == UserStorage.Get.CurrentUser.nick) {
				self = partyMemberData;
			}
		}
		
		if(leader != null && leader.chatData.userId != pubData.userId) {
			if(self.chatData.userId == pubData.userId) {
				result.Add(RemoveFromPartySelf);
			} else {
				result.Add(RemoveFromParty);
			}
		}
		
		result.Add(ChangeLeaderParty);
	}
	private void AddClanActions(List<UserListData> result, GeneralContext context, UserPubDataVO pubData)
	{
		// The clan invite needs the lobby, a target with no clan, and a passing invite check for
		// that target.
		if(context.isLobby && pubData.clanInfo == null && ElmenexHelpers.IsValid(context.clanController.invite.CanUse(new ClanInviteData(pubData, true)))) {
			result.Add(InviteToClan);
		}
		// Outside the lobby a fellow clan member gets no clan-info entry, and neither does anyone
		// while clan windows are flagged; otherwise any target with clan info gets one.
		if((!context.isLobby && context.yourClan) || context.hasClanishWindows) {
		} else if(pubData.clanInfo != null) {
			result.Add(GetClanInfo);
		}
		// Removal needs the lobby, a target in the local clan, a passing removal check and a
		// target other than the local user.
		if(context.isLobby && context.clanMember != null && ElmenexHelpers.IsValid(context.clanController.removeMember.CanUse(context.clanMember)) && context.notMe) {
			result.Add(RemoveFromClan);
		}
		// Leader transfer is limited to debug builds and to a local user who leads the clan.
		if(context.isLobby && GameManager.IS_DEBUG && context.clanController.isClanLeader && context.clanMember != null && ElmenexHelpers.IsValid(context.clanController.assignLeader.CanUse(context.clanMember.id))) {
			result.Add(ChangeClanLeader);
		}
	}
}
