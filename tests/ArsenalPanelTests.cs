using System.Linq;
using GameContent.Scripts.controllers.uinotifications;
using PrideRen.StreamSerialization.TreeNodeContainer;
using StandInServers;
using UnityEngine;
using Xunit;

public class ArsenalPanelTests
{
    public ArsenalPanelTests()
    {
        // xUnit builds a new instance for each test, so the engine is reset before every test.
        Engine.Reset();
    }

    [Fact]
    public void WeaponSkinsPanelPutsTheChosenSkinOnTheWeaponAndItsResetTakesItOff()
    {
        using (var game = new StartedGame())
        {
            TreeNode carbine = StoreTests.Player(game).Data.ExtractNode("userItems").ExtractNode("1");
            // Skin 601 is put into the item node's skins map, and the whole node is sent back to
            // the server under userItems/1.
            carbine.DictionaryValue["skins"] = ServerState.Map(("601", 0));
            game.Game.ChangeUserData(StoreTests.Player(game), ServerState.Map(("userItems", ServerState.Map(("1", carbine)))));
            // The client copy must list skin 601 before the panel opens, or the panel would build
            // without it.
            StartedGame.RunUntil(() => UserItemsController.Get.GetUserItemData("1").skins.ContainsKey(601));

            var panel = Object.Instantiate(Resources.Load<GameObject>("ArsenalVisualPanelBox")).GetComponent<ArsenalVisualPanelBox>();
            panel.NotificationHub = UINotificationController.Get().NotificationHub;
            ArsenalVisualPanelData chosen = null;
            // Keeps the last data the panel raises, compared after the click with the skin's meta
            // item.
            panel.ParameterChanged += data => chosen = data;
            panel.OnOpen(new ArsenalVisualPanelData(ArsenalCategory.Weapon, ContentMap.Instance.itemVisualKinds.GetObjectByKey(2), null));

            // Single throws unless exactly one wrapper has items, so the one owned skin is
            // expected to fill exactly one group.
            var wrapper = panel.GetComponentsInChildren<ArsenalInteractiveWrapper>().Single(w => w.Items.Count > 0);
            var skin = wrapper.Items.Single();
            Assert.Equal(("Common", "1/1", "Tiger"), (StoreTests.Child<UIBadgeWidget>(wrapper, "_title").Text, StoreTests.Child<UIBadgeWidget>(wrapper, "_counter").Text, StoreTests.Child<UILabel>(skin, "_title").text));

            StoreTests.Click(skin);
            StartedGame.RunUntil(() => UserItemsController.Get.GetUserItemData("1").skinId == 601);

            Assert.Same(skin.Item.MetaItem, chosen.WorkItem);
            Assert.True(StoreTests.Child<Transform>(skin, "_selectedOwned").gameObject.activeSelf);

            Engine.Step(0.5f);
            // The button is matched both by its name and by its parent _grid; Single throws unless
            // exactly one button matches.
            StoreTests.Click(panel.GetComponentsInChildren<FastAndFuriousButton>().Single(button => button.name == "_resetButton" && button.transform.parent.name == "_grid"));
            StartedGame.RunUntil(() => UserItemsController.Get.GetUserItemData("1").skinId == 0);
            panel.OnClose();
            // Closing is expected to leave the panel not inited.
            Assert.False(panel.IsInited);
        }
    }
}
