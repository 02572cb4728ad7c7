/*
 * Fills the find-clan tab. On initialize it localizes its labels, hooks the find and filters
 * buttons, sets up the clan picker and requests a clan list filtered by the input text. Each find
 * click sends the request again. A reply replaces the picker's data, and a failure is only logged.
 */
using System.Collections.Generic;

using evbenia;

using Interlace.Amf;

using UnityEngine;

public class FindClanContentWrapper : ClanContentWrapper 
{
	public ClanPicker clanPicker;
	public UIPanel clanPickerPanel;
	public UIButton findButton;
	public UILabel findButtonLabel;
	
	public UIButton filtersButton;
	public UILabel filtersButtonLabel;
	
	public UIInput input;

	public FindClanContentWrapper ()
	{

	}

	protected override void Initialize()
	{
		findButtonLabel.text = Lang.Text("window.clans_window.find_clan_button");
		filtersButtonLabel.text = Lang.Text("window.clans_window.filters_button");
		input.defaultText = Lang.Text("window.clans_window.search_clan_hint");
		input.DoNotSelectAllOnEvent = true;

		EventDelegate.Add(findButton.onClick, OnFindButtonClick);
		EventDelegate.Add(filtersButton.onClick, OnFiltersButtonClick);
		
		clanPicker.Init();

		SendCommand();
	}
	
	private void SendCommand()
	{
		// Only the search text is passed; every other filter argument is null.
		ClanGetListCmd.PrepareAndSend(input.value, null, null, null, null, null, null, (List<ClanInfoVO> clanList) => { ManageClanList(clanList); }, (string error) => { ManageClanListFail(error); });
	}
	
	private void ManageClanList(List<ClanInfoVO> clanList)
	{
		// An empty or null result clears the list, so old results do not stay on screen.
		if (clanList == null)
		{
			clanList = new List<ClanInfoVO>();
		}
		
		clanPicker.SetData(clanList);
	}
	
	private void ManageClanListFail(string error)
	{
		Debug.Log(error);
	}
	
	private void OnFindButtonClick()
	{
		SendCommand();
	}
	
	private void OnFiltersButtonClick()
	{
		
	}
}
