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

/// <summary>
/// Clan window tab entry; tabs are sorted ascending by Order.
/// </summary>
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

	public static int OnSort(ClansWindowContent x, ClansWindowContent y)
	{
		return x.Order.CompareTo(y.Order);
	}
}
