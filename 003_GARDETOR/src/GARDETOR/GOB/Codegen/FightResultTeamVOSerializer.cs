/*
 * Maps one team's fight result into FightResultTeamVO from either a LuasrvModel tree or a
 * TreeNode: its id, frags, score and winner flag. Deserialize creates a new instance and Update
 * refills an existing one, both through the UpdateInternal overload matching the model's type.
 * Both routes set all four fields under the same keys.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.AmfSerialization;
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.LoggingModule.ElmenexLogging;
namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	/// Fight team result serializer
	/// </summary>
	public sealed class FightResultTeamVOSerializer : ValueObjectSerializer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FightResultTeamVOSerializer()
		{
		}

		/// <summary>
		/// LuasrvModel deserialization
		/// </summary>
        public override System.Object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			FightResultTeamVO result = new FightResultTeamVO();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// LuasrvModel model updating
		/// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a FightResultTeamVO.
			FightResultTeamVO result = (FightResultTeamVO)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightResultTeamVO result, LuasrvModel<TreeNode, int> model)
		{
			// Values come from the containers that GetContainer returns for each key; this route
			// passes no fallback values.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.frags = ElmenexHelpers.GetContainer(model["frags"]).IntValue;
			result.score = ElmenexHelpers.GetContainer(model["score"]).IntValue;
			result.winner = ElmenexHelpers.GetContainer(model["winner"]).BoolValue;
		}

		/// <summary>
		/// TreeNode deserialization
		/// </summary>
        public override System.Object Deserialize(TreeNode model)
		{
			FightResultTeamVO result = new FightResultTeamVO();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// TreeNode model updating
		/// </summary>
        public override void Update(System.Object obj, TreeNode model)
		{
			FightResultTeamVO result = (FightResultTeamVO)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightResultTeamVO result, TreeNode model)
		{
			// Missing keys fall back to 0 for the three integers and to false for winner.
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.frags = ElmenexHelpers.ExtractInt(model, "frags", 0);
			result.score = ElmenexHelpers.ExtractInt(model, "score", 0);
			result.winner = ElmenexHelpers.ExtractBool(model, "winner", false);
		}
    }
}
