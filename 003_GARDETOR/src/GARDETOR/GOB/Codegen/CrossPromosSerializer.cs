/*
 * Fills CrossPromos objects from two input shapes: a LuasrvModel<TreeNode, int> indexed by field
 * name, and a TreeNode read through Extract calls. For each shape, Deserialize builds a new object
 * and Update overwrites an existing one. Both hand off to the UpdateInternal overload for that
 * shape. The TreeNode overload does more than the LuasrvModel one: it publishes the icon and
 * picture asset names and parses visibleCondition.
 */
namespace GARDETOR.GOB.Codegen
{
	using GARDETOR.GOB.JsTree;
	using GARDETOR.ResourceSystem;
    using PrideRen.StreamSerialization.LuasrvModel;
    using PrideRen.StreamSerialization.TreeNodeContainer;

	/// <summary>
	/// Автомаитчиески сгенерированный сериализатор рекламных баннеров
	/// </summary>
	public sealed class CrossPromosSerializer : ValueObjectSerializer
	{
		public CrossPromosSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new CrossPromos();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// The cast throws InvalidCastException when obj is not a CrossPromos. Fields are
		/// overwritten in place, so holders of obj see the new values.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (CrossPromos)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Reads eight fields. visibleCondition is not touched here, so Update leaves its earlier
		/// value in place, and no asset names are published on this path.
		/// </summary>
		private void UpdateInternal(CrossPromos result,LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
            result.iconAsset = ElmenexHelpers.GetContainer(model["iconAsset"]).StringValue;
            result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
            result.viewAnalytics = ElmenexHelpers.GetContainer(model["viewAnalytics"]).StringValue;
            result.linkAnalytics = ElmenexHelpers.GetContainer(model["linkAnalytics"]).StringValue;
            result.link = ElmenexHelpers.GetContainer(model["link"]).StringValue;
            result.linkText = ElmenexHelpers.GetContainer(model["linkText"]).StringValue;
			return;
		}

		public override object Deserialize(TreeNode model)
		{
			var result = new CrossPromos();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			var result = (CrossPromos)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(CrossPromos result,TreeNode model)
		{
			result.id = model.ExtractInt("id", 0);
            result.order = model.ExtractInt("order", 0);
            result.iconAsset = model.ExtractString("iconAsset",null);
			// Each asset name goes to PublishAssetName as soon as it is read, including the null
			// fallback when ExtractString returns it.
			ValueObjectSerializer.PublishAssetName(result.iconAsset);
            result.pictureAsset = model.ExtractString("pictureAsset",null);
			ValueObjectSerializer.PublishAssetName(result.pictureAsset);
            // The extracted node, or the null fallback, is handed to the shared GoBJsTree
            // instance's ParseAsBlindTree; only this overload sets visibleCondition.
            result.visibleCondition = GoBJsTree.Get().ParseAsBlindTree(model.ExtractNode("visibleCondition", null));
            result.viewAnalytics = model.ExtractString("viewAnalytics",null);
            result.linkAnalytics = model.ExtractString("linkAnalytics",null);
            result.link = model.ExtractString("link",null);
            result.linkText = model.ExtractString("linkText",null);
			return;
		}
	}
}
