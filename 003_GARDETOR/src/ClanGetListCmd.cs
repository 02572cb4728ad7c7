/*
 * Wraps the clan search command. It passes the filters through and turns the answer's clans into
 * ClanInfoVO objects before calling onSuccess; onFail gets the command's error text.
 */
using System;
using System.Collections.Generic;
using GARDETOR.GOB.Codegen;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// Searches clans by their title and the optional filters; the answer's "clans" come back as a list.
/// </summary>
public static class ClanGetListCmd
{
    public static void PrepareAndSend(string title, string selectedCountry, string joinMode, int? minRequestorLevel, int? minRequestorRating,
        int? availablePlaces, TreeNode sort, Action<List<ClanInfoVO>> onSuccess, Action<string> onFail)
    {
        // The command takes availablePlaces before the level and rating minimums, unlike this
        // method's order. The slots given null are never set from here.
        new ClanGetListLuasrvCommand(title, null, selectedCountry, joinMode, null, null, availablePlaces, minRequestorLevel, minRequestorRating, sort, null, null)
            .PrepareAndSend(answer => onSuccess(Parse(answer)), onFail);
    }

    private static List<ClanInfoVO> Parse(TreeNode answer)
    {
        var clans = new List<ClanInfoVO>();
        // If "clans" has no list value, the loop runs over an empty list and onSuccess gets an
        // empty result.
        foreach (TreeNode node in answer.ExtractNodeSafe("clans").ListValue ?? new List<TreeNode>())
        {
            var clan = new ClanInfoVO();
            ValueObjectSerializer.Update<ClanData>(clan, node);
            clans.Add(clan);
        }
        return clans;
    }
}
