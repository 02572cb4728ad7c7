/*
 * Handles an instant-roll message: it builds a reward entry from the model, hands it to the reward
 * controller for display and then completes the command.
 */
using PrideRen.Commands;
using PrideRen.LuasrvMod;

using UnityEngine;

public sealed class InstantRollCmd : LuasrvCmd {
	public InstantRollCmd(LuasrvModel model) : base(model) {}

	//——————————————————————————————————————————————————————————————————————————————————————————————
	public override void Execute() {
		//- Parse cmd
		var reward = RewardEntry.FromInstantRoll(model);
		RewardController.Get.AddReward(reward);

		Complete();
	}
	//——————————————————————————————————————————————————————————————————————————————————————————————
}
