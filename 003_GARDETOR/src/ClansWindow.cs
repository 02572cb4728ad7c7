/*
 * Opens the clans window by its type hash, with a clan id in the show parameters. On each show it
 * builds the find and create tab contents, sorts them by order and binds each to the window. It
 * then fills a tab menu from them after every content panel has been disabled. Tab titles come
 * from localized text, and choosing a tab switches the panel by the content's type constant.
 */
using System.Linq;
using UnityEngine;
using evbenia;
using evbenia.UI;


public class ClansWindowShowParams : BaseWindowShowParams
{
	public ClansWindowShowParams(int clanId)
	{
		ClanId = clanId;		
	}

	public int ClanId { get; private set; }
}

public sealed class ClansWindowContent
{
	public ClanContentWrapper Content;
	public string Title;
	public int ContentType;
	public int Order;
	
	public ClansWindowContent(int order, int contentType, string title, ClanContentWrapper content)
	{
		Order = order;
		ContentType = contentType;
		Title = title;
		Content = content;
	}

	/// <summary>
	/// Comparison for List.Sort: ascending by Order, so a lower Order comes earlier in the tab
	/// menu.
	/// </summary>
	public static int OnSort(ClansWindowContent x, ClansWindowContent y)
	{
		return x.Order.CompareTo(y.Order);
	}
}

/// <summary>
/// The clans window: a tab for each of its contents (find a clan, create a clan), in their order.
/// </summary>
public class ClansWindow : BaseWindow
{
	public const int FindContent = 0;
	public const int CreateContent = 1;

	public static int windowType = windowTypesHash.GetHash("ClansWindow");

	public NestedMenu tabsMenu;
	public FindClanContentWrapper findClan;
	public CreateClanContentWrapper createClan;

	private System.Collections.Generic.List<ClansWindowContent> _contents;

	public override int type
	{
		get { return windowType; }
	}

	public static void Show(ClansWindowShowParams showParams)
	{
		Create(windowType).Show(showParams);
	}

	protected override void OnShow()
	{
		base.OnShow();
		_contents = new System.Collections.Generic.List<ClansWindowContent>
		{
			new ClansWindowContent(0, FindContent, Lang.Text("window.clans_window.find_clan_button"), findClan),
			new ClansWindowContent(1, CreateContent, Lang.Text("window.clans_window.create_clan"), createClan),
		};
		_contents.Sort(ClansWindowContent.OnSort);
		_contents.ForEach(content => content.Content.Bind(this));
		ContentWrapperController.DisableAll();
		// Menu index i points straight into the sorted _contents, so index 0 is the find tab and 1
		// the create tab.
		tabsMenu.Initialize(_contents.Count,
			(i, j, element) => ((IconMenuElement)element).Title.text = _contents[i].Title,
			(i, j) => ContentWrapperController.SwitchPanel(_contents[i].ContentType, this),
			(isSelected, isExpanded, element) => ((IconMenuElement)element).SetSelected(isSelected),
			null, 0);
	}
}
