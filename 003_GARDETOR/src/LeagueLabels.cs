/*
 * Holds a league's texts, image asset names, colour and drop item ids. LeagueColor parses the
 * color text with NGUIText on every read rather than keeping the result.
 */
using System.Collections.Generic;

public class LeagueLabels
{
    public int id;
    public int league;
    public string title;
    public string description;
    public string titleForReward;
    public string frameDescription;
    public string labelImgAssetName;
    public string topImgAssetName;
    public string color;
    public string pointsText;
    public List<int> dropItems;
    public string leagueBannerAssetName;
    public string winLabel;
    public string loseLabel;

    public UnityEngine.Color LeagueColor
    {
        get { return NGUIText.ParseColor(color); }
    }
}
