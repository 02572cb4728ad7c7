/*
 * Fills one equipment slot in another player's profile view. UpdateSlot either shows the given
 * item with its icon, grade and quality color, or shows a dimmed default icon for the slot type
 * under a placeholder name.
 */
using UnityEngine;

/// <summary>
/// Item viewing component in other players profile
/// </summary>
public class OtherPlayerItem : MonoBehaviour
{
    /// <summary>
    /// Size limit for a real item's icon; the empty-slot icon uses a fixed 130 by 130 instead.
    /// </summary>
    public Vector2 maxSize;
	public UILabel itemName;
    public UISprite background;
    public UITexture itemIcon;
    public UISprite noRankIcon;
    public UISprite rankIcon;
    public UILabel rankLabel;

    #region Main Methods

    public void UpdateSlot(MetaItem metaItem, int slotType, bool hasItem = true)
    {
        // A non-null item with hasItem false still takes the empty-slot branch.
        if (hasItem && metaItem != null)
        {
            var itemProto = metaItem.Item;

            evbenia.ImageLoader.SetImage(itemIcon, itemProto.pictureAssetName, true, true, maxSize);
            itemIcon.color = Color.white;

            // Grade 3 shows the rank icon labelled "3"; grade 0 or below shows the no-rank icon
            // and clears the label.
            if (metaItem.GradeNumber > 0)
            {
                noRankIcon.SafeSetActive(false);
                rankIcon.SafeSetActive(true);
                rankLabel.text = metaItem.GradeNumber.ToString();
            }
            else
            {
                noRankIcon.SafeSetActive(true);
                rankIcon.SafeSetActive(false);
                rankLabel.text = string.Empty;
            }

            UIHelpers.RecolorSolid(background, itemProto.QualityColor);
            itemName.text = itemProto.title;
        }
        else
        {
            itemName.text = Lang.Text("window.otherProfile.non_weapon");
            itemIcon.mainTexture = null;

            noRankIcon.SafeSetActive(false);
            rankIcon.SafeSetActive(false);
            rankLabel.text = string.Empty;

            UIHelpers.RecolorSolid(background, GameColors.GrayStyle.Color);
            // slotType is read only here, as the key for the slot's default item.
            var item = ContentMap.Instance.itemSlotsDataStorage.GetObjectByKey(slotType).DefaultItem;
            evbenia.ImageLoader.SetImage(itemIcon, item.hudAssetName, true, true, new Vector2(130.0f, 130.0f), true);

            var color = GameColors.GrayStyle.Color;
            // Same gray as the background but at 35% alpha, so the placeholder icon reads as
            // dimmed.
            itemIcon.color = new Color(color.r, color.g, color.b, 0.35f);
        }
    }

    #endregion
}
