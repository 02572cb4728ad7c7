/*
 * Runs the reward roll that follows a fight. FightStat asks the game server to grant rolls and
 * wraps them, with teams and warriors, into a fight result that the client parses. Entry
 * instantiates a roll entry prefab bound to that roll. A free roll starts without a dialog. A paid
 * roll first shows a confirmation, then either charges the money or, when the money is short,
 * opens the bank offer.
 */
using System.Collections.Generic;
using PrideRen.LuasrvMod;
using PrideRen.StreamSerialization.TreeNodeContainer;
using StandInServers;
using UnityEngine;
using Xunit;

public class RewardRollTests
{
    public RewardRollTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// The fight's result as the server reports it: the user (member 7) in the winning team, a fight
    /// reward of 50 credits and the rolls the server gave.
    /// </summary>
    private static FightStatContainer FightStat(StartedGame game, int free, int rolls)
    {
        // Team 1 is the winner and warrior 7 is in it, while 8 is in team 2. With memberId 7 the
        // outcome is WIN, the ally is 7 and the enemy is 8.
        TreeNode teams = ServerState.Map(("1", ServerState.Map(("id", 1), ("winner", true))), ("2", ServerState.Map(("id", 2))));
        var warriors = new List<TreeNode> { ServerState.Map(("id", 8), ("teamId", 2), ("pos", 1)), ServerState.Map(("id", 7), ("teamId", 1), ("pos", 2)) };
        TreeNode reward = ServerState.Map(("fight", ServerState.Map(("items", ServerState.Map(("1", 50))))),
            ("roll", game.Game.GiveFightRoll(StoreTests.Player(game), 2, free, rolls)));
        return new FightStatContainer(LuasrvModel.Create(ServerState.Map(("memberId", 7), ("teams", teams), ("warriors", new TreeNode(warriors)), ("reward", reward))));
    }

    private static RewardRollEntry Entry(FightStatRoll roll, int order)
    {
        // Order chooses which roll position the entry acts on. Order 1 is the second position,
        // which is the paid one in the first test.
        var entry = Object.Instantiate(Resources.Load<GameObject>("RewardRollEntry")).GetComponent<RewardRollEntry>();
        entry.Order = order;
        entry.SetupRoll(roll);
        return entry;
    }

    [Fact]
    public void FreeRollWinsThePrizeAndThePaidOneIsConfirmedAndCharged()
    {
        using (var game = new StartedGame())
        {
            // One of the two rolls is free.
            var stat = FightStat(game, 1, 2);
            Assert.Equal((FightStatContainer.Outcomes.WIN, 7, 8, 50), (stat.Outcome, stat.AllyTeamMembers[0].id, stat.EnemyTeamMembers[0].id, stat.ItemsRewards[0].second));
            var roll = stat.Roll;
            var won = new List<(int, MetaItem, int)>();
            // The callback records the position together with the first won item and its count.
            // The second argument is null in both tests.
            roll.Setup((position, items) => won.Add((position, items[0].first, items[0].second)), null);

            var free = Entry(roll, 0);
            StoreTests.Click(free.ActionButton);
            StartedGame.RunUntil(() => won.Count == 1);
            // The won item is shown on the free entry before its labels are checked. Money reads
            // 650 at this point.
            free.SetupItem(won[0].Item2, won[0].Item3, true);
            Assert.Equal(("Field kit", "+2", 650), (free.TitleLabel.text, free.ValueLabel.text, UserMoneyController.Get.GetMoney(UserMoneyController.GameMoney)));

            StoreTests.Click(Entry(roll, 1).ActionButton);
            var dialog = (BasicInfoWindow)StoreTests.Shown(BasicInfoWindow.windowType);
            Assert.Equal("Roll again for 30?", dialog.TextLabel.text);
            StoreTests.Click(dialog.OkButton);
            // The paid roll costs 30, so money drops from 650 to 620. Both the prize and the
            // charge must arrive before the asserts.
            StartedGame.RunUntil(() => won.Count == 2 && UserMoneyController.Get.GetMoney(UserMoneyController.GameMoney) == 620);

            // Position 1 won one item 103, which is now in the bag, and both rolls are used up.
            Assert.Equal((1, 103, 1), (won[1].Item1, won[1].Item2.Item.id, won[1].Item3));
            Assert.Equal(1, UserItemsController.Get.GetUserItemCount(103, "bag"));
            Assert.Equal(0, roll.RollsLeft);
        }
    }

    [Fact]
    public void PaidRollWithTooLittleMoneyOffersTheBank()
    {
        using (var game = new StartedGame())
        {
            // This roll has no free rolls and one paid roll.
            var roll = FightStat(game, 0, 1).Roll;
            roll.Setup((position, items) => { }, null);
            // Money is held as template 1 in the bag. Setting it to 20 leaves it below the 30 the
            // roll costs.
            StoreTests.SetBag(game, "2", 1, 20);
            StartedGame.RunUntil(() => UserMoneyController.Get.GetMoney(UserMoneyController.GameMoney) == 20);

            // Roll(0) brings up the same confirmation that clicking an entry does.
            roll.Roll(0);
            var dialog = (BasicInfoWindow)StoreTests.Shown(BasicInfoWindow.windowType);
            Assert.Equal("Roll again for 30?", dialog.TextLabel.text);
            StoreTests.Click(dialog.OkButton);

            // With too little money, confirming opens the bank offer and uses no roll.
            Assert.NotNull(StoreTests.Shown(NTVBankThinInfoWindow.windowType));
            Assert.Equal(1, roll.RollsLeft);
        }
    }
}
