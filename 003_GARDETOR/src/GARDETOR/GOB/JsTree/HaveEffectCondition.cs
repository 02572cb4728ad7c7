/*
 * Checks whether the local player currently has an effect whose fightEffectId matches the integer
 * argument parsed from the first list element.
 */
using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.NetModule.StreamTransport;

namespace GARDETOR.GOB.JsTree
{
	//Возвращает true, если пользователь в игре имеет указанный эффект
	internal class HaveEffectCondition : JsCondition
	{
		//id эффекта
		int effectTplId;

        public HaveEffectCondition() { }

		public override bool Invoke (IContext context)
		{
			var player = TransportHelper.LocalPlayer;

			// Without a local player the condition is false.
			if (player == null)
				return false;

			// Scans the effect values; the first match ends the loop.
			foreach (var effect in player.effects)
				if (effect.Value.fightEffectId == effectTplId)
					return true;

			return false;
		}

		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			this.effectTplId = args.ListValue[0].IntValue;
		}
	}
}
