using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	// Возвращает true, если указанный язык является языком, локализованным в игре на данный момент

	class LanguageCondition : JsCondition
	{
		string language;

		/// <summary>
		/// Compared against the locale's ToString form, so a name resolved from an id must use the
		/// same spelling and case.
		/// </summary>
		public override bool Invoke(IContext context)
		{
			return language == SystemInfoHelper.GameLocale.ToString ();
		}

		/// <summary>
		/// The node type decides the form once, at parse time.
		/// </summary>
		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			var langNode = args.ListValue [0];

			if (langNode.NodeType == TreeNodeType.TnSTRING)
			{
				// Заданный клиентом язык передается в виде строки — оставим как есть
				language = langNode.StringValue;
			}
			else
			{
				// Заданный в консоли язык передается в виде id — необходимо получить строку из языка
				language = Languages.GetNameById (langNode.IntValue);
			}
		}
	}
}
