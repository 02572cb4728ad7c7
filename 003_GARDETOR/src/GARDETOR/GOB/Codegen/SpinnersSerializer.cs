/*
 * Fills a Spinners record (id, title, spin and refresh costs, buff timer, top reward, item spinner
 * parameter, finished-spinner attribute string and small icon name). It reads from a LuasrvModel
 * by key, or from a TreeNode through ElmenexHelpers with defaults of 0 or null. Deserialize makes
 * a new object and Update refills an existing one, each through the UpdateInternal for its input
 * form. Asset publishing happens only on the TreeNode path, and only for smallIcon.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
	public sealed class SpinnersSerializer : ValueObjectSerializer
	{
		public SpinnersSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			Spinners result = new Spinners();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException if obj is not a Spinners. A null obj passes the cast and
			// then fails at the first field write with NullReferenceException.
			Spinners result = (Spinners)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(Spinners result, LuasrvModel<TreeNode, int> model)
		{
			result.id =  ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title =  ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.spinCost =  ElmenexHelpers.GetContainer(model["spinCost"]).IntValue;
			result.refreshCost =  ElmenexHelpers.GetContainer(model["refreshCost"]).IntValue;
			result.buffTimer =  ElmenexHelpers.GetContainer(model["buffTimer"]).IntValue;
			result.topReward =  ElmenexHelpers.GetContainer(model["topReward"]).IntValue;
			result.itemSpinnerParams =  ElmenexHelpers.GetContainer(model["itemSpinnerParams"]).IntValue;
			result.finishedSpinnerAtr =  ElmenexHelpers.GetContainer(model["finishedSpinnerAtr"]).StringValue;
			result.smallIcon =  ElmenexHelpers.GetContainer(model["smallIcon"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			Spinners result = new Spinners();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			Spinners result = (Spinners)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(Spinners result, TreeNode model)
		{
			result.id =  ElmenexHelpers.ExtractInt(model,"id", 0);
			result.title =  ElmenexHelpers.ExtractString(model,"title", default(string));
			result.spinCost =  ElmenexHelpers.ExtractInt(model,"spinCost", 0);
			result.refreshCost =  ElmenexHelpers.ExtractInt(model,"refreshCost", 0);
			result.buffTimer =  ElmenexHelpers.ExtractInt(model,"buffTimer", 0);
			result.topReward =  ElmenexHelpers.ExtractInt(model,"topReward", 0);
			result.itemSpinnerParams =  ElmenexHelpers.ExtractInt(model,"itemSpinnerParams", 0);
			result.finishedSpinnerAtr =  ElmenexHelpers.ExtractString(model,"finishedSpinnerAtr", default(string));
			result.smallIcon =  ElmenexHelpers.ExtractString(model,"smallIcon", default(string));
			// Placed after smallIcon is assigned, so the freshly read name, or its default when
			// absent, is what gets published. The LuasrvModel path never publishes it.
			ValueObjectSerializer.PublishAssetName(result.smallIcon);
		}
	}
}
