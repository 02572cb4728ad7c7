/*
 * A plain data record of one roll group: its opening money type and cost, its rest items, its
 * picture asset names and its chest prefab, with no behaviour.
 */
using System.Collections.Generic;

namespace GARDETOR.Profile.Descriptors
{
    public class RollGroups
    {
        public int id;
        public int openMoneyType;
        public List<int> openCost;
        public Dictionary<int, int> restItems;
        public string pictureAsset;
        public string pictureAssetWhite;
        public string pictureAssetOpenChest;
        public string pictureAssetOpenChestWhite;
        public string chestPrefab;
    }
}
