using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Conditions;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
	// Возвращает true, если указанная платформа является платформой на которой запущен клиент

	class PlatformCondition : JsCondition
	{
		// Значение может быть числом, которое задано в консоли ruby
		// или строковым представлением, заданным в клиенте

		string platform;

		/// <summary>
		/// A name resolved by Platforms must equal the PlatformUtility spelling exactly, or this
		/// never matches.
		/// </summary>
		public override bool Invoke(IContext context)
		{
			// Сравниваем со строковым представлением платформы из PlatformUtility, а не c ruby ElmenexDefines.PLATFORM
			return platform == PlatformUtility.GetPlatformName();
		}

		/// <summary>
		/// Any non-string node is read as an integer id; the form is fixed here and not re-read on
		/// each Invoke.
		/// </summary>
		public override void ParseArguments (TreeNode args, Func<TreeNode, JsMethod> parser)
		{
			var platformNode = args.ListValue [0];

			if (platformNode.NodeType == TreeNodeType.TnSTRING)
			{
				// Заданная НЕ в консоли платформа передается в виде строки — оставим как есть
				platform = platformNode.StringValue;
			}
			else
			{
				// Заданная в консоли платформа передается в виде id — необходимо получить строку из платформы
				platform = Platforms.GetNameById (platformNode.IntValue);
			}
		}
	}
}
