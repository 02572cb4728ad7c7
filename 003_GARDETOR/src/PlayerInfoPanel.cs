/*
 * Fills a player profile panel from one UserPubDataVO: a nick line with level and ID, clan tag and
 * emblem, avatar, win/loss and kill/death diagrams, best scores, league colour and four equipped
 * item slots. Initialize wires the icon button, and UpdateData does the rest, storing the shown
 * user's id. Null data is only logged, leaving whatever was shown before.
 */
using UnityEngine;

public class PlayerInfoPanel : NeoContentWrapper
{
    public UILabel playerNick;
    public UILabel playerClanTagAndName;
    public UITexture playerIcon;
    public UITexture clanIcon;
    public UIWidget  clanIconParent;

    /// <summary>
    /// Icon for drawing than clan have no icon from server.
    /// </summary>
    public UISprite defaultClanIcon;
    public UISprite leagueIcon;
    public UILabel leaguiPoints;
    /// <summary>
    /// Size limit passed to ImageLoader for both the clan emblem and the avatar.
    /// </summary>
    public Vector2 maxSize;

    public RoundDiagrammTrimple winLoose;
    public RoundDiagrammTrimple killDeath;
    public RoundDiagrammTrimple statisticks;

    public UILabel totallLabel;
    public UILabel winLabel;
    public UILabel looseLabel;

    public UILabel totallValueLabel;
    public UILabel winValueLabel;
    public UILabel looseValueLabel;

    public UILabel killsLabel;
    public UILabel deathsLabel;
    public UILabel assistLabel;

    public UILabel killsValueLabel;
    public UILabel deathsValueLabel;
    public UILabel assistValueLabel;

    public UILabel bestScoreLabel;
    public UILabel mostKillsLabel;
    public UILabel bestScoreValueLabel;
    public UILabel mostKillsValueLabel;

    public OtherPlayerItem weaponSlot;
    public OtherPlayerItem hatSlot;
    public OtherPlayerItem bodySlot;
    public OtherPlayerItem trousersSlot;

    public UIButton IconButton;

    /// <summary>
    /// Id of the last user shown, compared with the current user's id to decide whether the ID text
    /// appears.
    /// </summary>
    int _userId;

    protected override void Initialize()
    {
        base.Initialize();
        EventDelegate.Add(IconButton.onClick, OnPlayerButtonClick);
    }

    void OnPlayerButtonClick()
    {
        if (_userId > 0)
        {
        }
    }

    public void UpdateData(UserPubDataVO userData)
    {
        if (userData != null)
        {
            _userId = userData.userId;

            // Builds "nick level-part  id-part": the level part is the level icon and level inside
            // a colour tag, followed by an info icon outside the tag. The info icon appears unless
            // HideClanInfo is true, and always on one's own profile; a null argument formats as
            // empty. The "ID: " text appears only when viewing oneself.
            playerNick.text = string.Format("{0} {1}  {2}", userData.nick,
                string.Format("[{3}]{0}{1}[-]{2}", CustomFont.LevelIcon, userData.level,
                    !HideClanInfo(userData.clanInfo != null) || userData.userId == UserStorage.Get.CurrentUser.id? 
                        " " + CustomFont.InfoIcon : null, GameColors.YellowStyle.Value),
                UserStorage.Get.CurrentUser.id == _userId? "ID: " + _userId : string.Empty);

            //if show clan icon and name
            if (userData.clanInfo != null)
            {
                playerClanTagAndName.text = string.Format("[{0}] {1}", userData.clanInfo.tag, userData.clanInfo.title);
                playerClanTagAndName.color = GameColors.YellowStyle.Color;

                // The emblem is looked up by template id; when none matches, clanIcon keeps its
                // previous image while the default icon stays hidden.
                ClanEmblems clanemblem = ContentMap.Instance.clanEmblems.GetObjectByKey(userData.clanInfo.emblemTplId);

                defaultClanIcon.alpha = 0.0f;
                UIHelpers.RecolorSolid(clanIconParent, GameColors.BlueStyle.Color);

                //set clan icon from server
                if (clanemblem != null)
                {
                    evbenia.ImageLoader.SetImage(clanIcon, clanemblem.imgAssetName, true, true, maxSize);
                }
            }
            else
            {
                playerClanTagAndName.text = ClanChatDataVO.NoClan;
                playerClanTagAndName.color = Color.white;

                defaultClanIcon.alpha = 1.0f;
                UIHelpers.RecolorSolid(clanIconParent, GameColors.GrayStyle.Color);
            }

            // The avatar path comes from the avatar and skin ids; an empty path is logged and the
            // previous texture is kept.
            string itemPath = SkinController.GetPlayerAvatar(userData.avatarId, userData.skinId);
            if (!string.IsNullOrEmpty(itemPath))
            {
                evbenia.ImageLoader.SetImage(playerIcon, itemPath, false, false, maxSize);
            }
            else
            {
                Logs.Add(string.Format("{0} {1}", "Wrong asset path userid", userData.userId), LoggerLevel.ERROR);
            }

            // win - loose            
            int winrate = userData.fightWins;
            int gamecount = userData.seasonFights;
            // Losses are derived from totals, for example 30 season fights and 18 wins give 12
            // losses.
            int looses = gamecount - winrate;

            totallValueLabel.text = gamecount.ToString();
            winValueLabel.text = winrate.ToString();
            looseValueLabel.text = looses.ToString();

            totallLabel.text = Lang.Text("general.attr.fightRounds");
            winLabel.text = Lang.Text("general.attr.fightWins");
            looseLabel.text = Lang.Text("general.attr.fightLoose");

            // The first diagram value is 0 here, while the kill/death diagram gets assists in that
            // position.
            winLoose.UpdateValues(0, winrate, looses, Lang.Text("window.otherProfile.win_loose_factor"), true);

            // kill - death
            int killsCount = userData.itemKills;
            int diesCount = userData.itemDeaths;
            int assists = userData.itemAssists;

            killsValueLabel.text = killsCount.ToString();
            deathsValueLabel.text = diesCount.ToString();
            assistValueLabel.text = assists.ToString();

            killsLabel.text = Lang.Text("general.attr.kills");
            deathsLabel.text = Lang.Text("general.attr.deaths");
            assistLabel.text = Lang.Text("general.attr.itemAssists");

            killDeath.UpdateValues(assists, killsCount, diesCount, Lang.Text("window.otherProfile.kill_death_factor"), true);

            // best- kills
            bestScoreLabel.text = Lang.Text("general.attr.bestScore");
            mostKillsLabel.text = Lang.Text("general.attr.mostKills");

            bestScoreValueLabel.text = userData.bestScoreTdm.ToString();
            mostKillsValueLabel.text = userData.maxFragsTdm.ToString();

            var timeinseconds = Utils.TimeToString(userData.itemLifeTime, true);
            // The statistics diagram gets zero values and shows only the formatted lifetime text.
            statisticks.UpdateValues(0, 0, 0, Lang.Text("window.otherProfile.time_played"), false, timeinseconds);

            leaguiPoints.text = userData.leagueExp.ToString();

            int currentLeague = userData.league;
            // A league below 1 is treated as league 1, for example 0 still gets league 1's colour.
            if (currentLeague < 1)
            {
                currentLeague = 1;
            }
            LeagueLabels league = ContentMap.Instance.leagueStorage.GetObjectByKey(currentLeague);

            // With no league entry the icon keeps its current colour.
            if (league != null)
            {
                leagueIcon.color = league.LeagueColor; //set color of league icon
            }
            // These flags record which slots were filled, so the slots left empty are cleared
            // after the loop.
            bool hasMainItem = false;
            bool hasHatItem = false;
            bool hasBodyItem = false;
            bool hasTrousersItem = false;

            //draw equipped slots
            for (int i = 0, len = userData.metaItems.Count; i < len; i++)
            {
                MetaItem item = userData.metaItems[i];
                Items metaItem = item.Item;
                int slot = metaItem.slotId;
                // Every main-slot item goes to the one weapon slot, so with several the last one
                // wins; slots other than hat, body and trousers are ignored.
                if (ItemSlotType.IsMainSlot(slot))
                {
                    hasMainItem = true;
                    weaponSlot.UpdateSlot(item, metaItem.slotId,  true);
                }
                else
                {
                    switch (slot)
                    {
                        case ItemSlotType.Hat:
                            hatSlot.UpdateSlot(item, metaItem.slotId, true);
                            hasHatItem = true;
                            break;
                        case ItemSlotType.Body:
                            bodySlot.UpdateSlot(item, metaItem.slotId, true);
                            hasBodyItem = true;
                            break;
                        case ItemSlotType.Trousers:
                            trousersSlot.UpdateSlot(item, metaItem.slotId,  true);
                            hasTrousersItem = true;
                            break;
                    }
                }
            }

            //clear wasn't used slots
            if (!hasMainItem)
            {
                // An empty weapon slot is cleared using the Primary slot id.
                weaponSlot.UpdateSlot(null, ItemSlotType.Primary, false);
            }
            if (!hasHatItem)
            {
                hatSlot.UpdateSlot(null, ItemSlotType.Hat, false);
            }
            if (!hasBodyItem)
            {
                bodySlot.UpdateSlot(null, ItemSlotType.Body, false);
            }
            if (!hasTrousersItem)
            {
                trousersSlot.UpdateSlot(null, ItemSlotType.Trousers, false);
            }
        }
        else
        {
            Logs.Add("Error with userPubData", LoggerLevel.ERROR);
        }
    }

	/// <summary>
	/// True when the viewed user has no clan and the local user is not a clan leader, so clan
	/// leaders see the info icon for everyone.
	/// </summary>
	static bool HideClanInfo(bool isInClan)
    {
        var ud = UserStorage.Get.CurrentUser;
        return (!isInClan && !(ud.clanData != null && ud.clanData.IsLocalPlayerLeader()));
    }
}
