/*
 * Builds the create-clan form. Initialize localizes the labels, wires the create button and sets
 * up the level and rating pickers from the level tables. On click, the entered name and tag are
 * checked against lengths and patterns from the clan settings, and then the money cost is checked.
 * The first failure is shown in an error window and ends the attempt. Only when every check passes
 * is a create command built and sent through the user's clan controller, which still decides
 * through CanUse.
 */
using System.Text.RegularExpressions;
using UnityEngine;

#pragma warning disable 0108
#pragma warning disable 1591

public partial class CreateClanContentWrapper : ClanContentWrapper {
    public UILabel ClanNameLabel;
    public UILabel ClanTagLabel;
    public UILabel JoinPolicyLabel;
    public UILabel JoinLevelLabel;
    public UILabel JoinRatingLabel;

    public UIInput ClanNameInput;
    public NGUIProxy ClanNameProxy;
    public UIInput ClanTagInput;
    public NGUIProxy ClanTagProxy;
    public UIButton JoinPolicySelect;
    public UICountPicker JoinLevelPicker;
    public UICountPicker JoinRatingPicker;
    public UILabel EmblemLabel;
    public UITexture EmblemIcon;
    public Vector2 EmblemIconMaxSize;
    public UIButton EmblemButton;
    public UILabel CreateClanLabel;
    public UIButton CreateClanButton;

    protected override void Initialize() {
        ClanNameLabel.text = Lang.Text("window.clans_window.clan_name");
        ClanTagLabel.text = Lang.Text("window.clans_window.clan_tag");
        JoinPolicyLabel.text = Lang.Text("window.clans_window.join_policy");
        JoinLevelLabel.text = Lang.Text("window.clans_window.join_level");
        JoinRatingLabel.text = Lang.Text("window.clans_window.join_rating");
        
        ClanNameInput.defaultText = Lang.Text("window.clans_window.name_prompt");
        ClanTagInput.defaultText = Lang.Text("window.clans_window.tag_prompt");

        EventDelegate.Set(CreateClanButton.onClick, OnCreateClanButtonClicked);
        ClanNameProxy.OnSelectAction = OnClanNameInput;
        ClanTagProxy.OnSelectAction = OnClanTagInput;

        EmblemLabel.text = Lang.Text("window.clans_window.select_emblem");

        CreateClanLabel.text = Lang.Text("window.clans_window.create_clan");

        // The level picker is given the maximum base level and the rating picker the maximum
        // league level's exp, so both follow the level tables instead of fixed numbers.
        JoinLevelPicker.Setup(1, 1, LevelController.Get.GetMaxLevel(UserLevelTypes.BASE_LEVEL).level);
        JoinRatingPicker.Setup(50, 0, LevelController.Get.GetMaxLevel(UserLevelTypes.LEAGUE).exp);
    }

    #region Create

    public void OnCreateClanButtonClicked() {
        var clanSettings = ContentMap.Get.clanSettings.Value;
        var validateResult = Result.Ok();
        var createCost = clanSettings.createCost;
        
        var name = ClanNameInput.value;
        // The emblem is always the first entry of the emblem list and the join policy is always
        // None, so the emblem and policy widgets don't feed the command.
        var emblem = ContentMap.Get.clanEmblems.GetObjects()[0].id;
        var policy = ClanCreateCommandData.JoinModes.None;
        var tag = ClanTagInput.value;
        var level = JoinLevelPicker.Value;
        var rating = JoinRatingPicker.Value;

        // Checks run in a fixed order (name, tag, then money), so the user sees only the first
        // problem per click.
        validateResult = ValidateClanName(name);
        if (validateResult.IsErr) {
            BasicInfoWindow.ShowServerError(validateResult.Err.Value);
            return;
        }

        validateResult = ValidateClanTag(tag);
        if (validateResult.IsErr) {
            BasicInfoWindow.ShowServerError(validateResult.Err.Value);
            return;
        }

        if (!MetaItem.CheckMoneyCost(createCost)) {
            BasicInfoWindow.ShowServerError(Lang.Text("error.clan.need_money"));
            return;
        }

        var controller = UserStorage.Get.CurrentUser.clanController.createClan;
        var commandData = new ClanCreateCommandData(name, emblem, policy, tag, level, rating);
        // CanUse can still refuse after local validation; in that case nothing is sent and no
        // message is shown.
        if (controller.CanUse(commandData)) {
            controller.Do(commandData);
        }
    }
    #endregion

    private void OnClanNameInput(bool isSelected) {

    }

    private void OnClanTagInput(bool isSelected) {

    }

    /// <summary>
    /// Returns the localized message as the error value of the result, which the caller reads
    /// through Err. Example: with limits 3 and 16, a 2-character name fails the length check before
    /// the pattern is tried.
    /// </summary>
    private Result<string> ValidateClanName(string clanName) {
        var clanSettings = ContentMap.Get.clanSettings.Value;
        var minLength = clanSettings.minTitleLength;
        var maxLength = clanSettings.maxTitleLength;
        if (clanName.Length < minLength || clanName.Length > maxLength) {
            return Lang.Text("error.clan.title_length");
        }

        var nameRe = clanSettings.validateTitleRe;
        // IsMatch succeeds if the configured pattern matches anywhere in the name, so the whole
        // name is covered only when the pattern is anchored; case is ignored.
        if (!Regex.IsMatch(clanName, nameRe, RegexOptions.IgnoreCase)) {
            return Lang.Text("error.clan.title_symbols");
        }

        return Result.Ok();
    }

    private Result<string> ValidateClanTag(string clanTag) {
        var clanSettings = ContentMap.Get.clanSettings.Value;
        var length = clanSettings.tagLength;
        // Unlike the name, the tag must have exactly the configured length, not a length within a
        // range.
        if (clanTag.Length != length) {
            return Lang.Text("error.clan.tag_length");
        }

        var tagRe = clanSettings.validateTagRe;
        if (!Regex.IsMatch(clanTag, tagRe, RegexOptions.IgnoreCase)) {
            return Lang.Text("error.clan.tag_symbols");
        }

        return Result.Ok();
    }
}
