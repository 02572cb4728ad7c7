using System;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
    //Провайдер контента для проверки видимости по видимости аттрибута контента
    public class GoBJsContentProvider : IContentProvider
    {
        public GoBJsContentProvider()
        { }

        /// <summary>
        /// The path is the content's name, the entry's key and the argument. For lobbyAdverts it
        /// returns the entry's visibility condition result, or false if the entry or arg doesn't
        /// match; any other name gives null.
        /// </summary>
        public object GetContentByPath(TreeNode[] path)
        {
            String name = path.Length > 0 ? path[0].StringValue : null;

            Int32 index = path.Length > 1 ? path[1].IntValue : 0;
            String arg = path.Length > 2 ? path[2].StringValue : null;

			if (name == "lobbyAdverts")
			{
				LobbyAdverts obj = ContentMap.Instance.lobbyAdverts.GetObjectByKey (index);
				if (obj != null && arg == "visibleCondition")
				{
					return ElmenexHelpers.IsConditionValid (obj.visibleCondition, null);
				}
				return false;
			}
            return null;
        }
    }
}
