/*
 * Fills a Countries record with an id, a code, a title and a flagPicture name from either input
 * format. Deserialize creates the object and Update refills an existing one. Both reach the
 * per-format UpdateInternal, which copies each key into the field of the same name.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="Countries" />
	/// </summary>
	public sealed class CountriesSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public CountriesSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			Countries result = new Countries();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			// The cast throws InvalidCastException when obj is not a Countries.
			Countries result = (Countries)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(Countries result, LuasrvModel<TreeNode, Int32> model)
		{
			// In this LuasrvModel path the flag picture name is copied but not passed to
			// PublishAssetName.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.code = ElmenexHelpers.GetContainer(model["code"]).StringValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.flagPicture = ElmenexHelpers.GetContainer(model["flagPicture"]).StringValue;
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			Countries result = new Countries();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			Countries result = (Countries)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(Countries result, TreeNode model)
		{
			// Each extract call receives the type's default as its third argument: 0 for id and
			// null for the three strings.
			result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
			result.code = ElmenexHelpers.ExtractString(model, "code", default(String));
			result.title = ElmenexHelpers.ExtractString(model, "title", default(String));
			result.flagPicture = ElmenexHelpers.ExtractString(model, "flagPicture", default(String));

			// Only the TreeNode path passes flagPicture to PublishAssetName, after all four fields
			// are set.
			ValueObjectSerializer.PublishAssetName(result.flagPicture);
		}

		#endregion
	}
}
