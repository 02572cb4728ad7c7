/*
 * Maps currency records (code, rate, format, ante) from a LuasrvModel or a TreeNode onto
 * Currencies. Deserialize writes them into a new instance and Update into an existing one, through
 * the UpdateInternal overload for that input shape.
 */
namespace GARDETOR.GOB.Codegen
{
	using GARDETOR.GOB.JsTree;
	using GARDETOR.ResourceSystem;
    using PrideRen.StreamSerialization.LuasrvModel;
    using PrideRen.StreamSerialization.TreeNodeContainer;

	/// <summary>
	/// Автомаитчиески сгенерированный сериализатор валюты
	/// </summary>
	public sealed class CurrenciesSerializer : ValueObjectSerializer
	{
		public CurrenciesSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new Currencies();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// Throws InvalidCastException if obj is not a Currencies; otherwise all four fields are
		/// replaced.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (Currencies)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(Currencies result,LuasrvModel<TreeNode, int> model)
		{
			result.code = ElmenexHelpers.GetContainer(model["code"]).StringValue;
            // rate and ante arrive as double and are narrowed to float, so they are rounded to
            // single precision; for example 0.1 is stored as 0.100000001490116.
            result.rate = (float)ElmenexHelpers.GetContainer(model["rate"]).DoubleValue;
            result.format = ElmenexHelpers.GetContainer(model["format"]).StringValue;
            result.ante = (float)ElmenexHelpers.GetContainer(model["ante"]).DoubleValue;
			return;
		}

		public override object Deserialize(TreeNode model)
		{
			var result = new Currencies();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			var result = (Currencies)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(Currencies result,TreeNode model)
		{
			result.code = model.ExtractString("code",null);
            // The 0f fallback is widened to double for ExtractDouble and then cast back to float,
            // so this fallback gives exactly 0.
            result.rate = (float)model.ExtractDouble("rate", 0f);
            result.format = model.ExtractString("format",null);
            result.ante = (float)model.ExtractDouble("ante", 0f);
			return;
		}
	}
}
