using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list of clans found: a row per clan with its tag, title and members.
/// </summary>
public class ClanPicker : MonoBehaviour
{
    public UIGrid grid;
    public UILabel rowPrefab;

    public void Init()
    {
        NGUITools.DestroyChildren(grid.transform);
    }

    public void SetData(List<ClanInfoVO> clans)
    {
        Init();
        foreach (ClanInfoVO clan in clans)
        {
            UILabel row = Instantiate(rowPrefab, grid.transform);
            row.text = string.Format("[{0}] {1}  {2}/{3}", clan.tag, clan.title, clan.membersCnt, clan.maxMembers);
        }
        grid.Reposition();
    }
}
