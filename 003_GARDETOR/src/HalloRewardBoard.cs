/*
 * Shows an event's rewards: one "title xcount" line for each reward whose item id resolves to a
 * template, and the first such item's picture. Deinit releases that picture. ShowStripe reads and
 * sets the stripe's alpha as 1 or 0.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The rewards of a range of places: the first reward item's picture and a line per item with its
/// count.
/// </summary>
public class HalloRewardBoard : MonoBehaviour
{
    [SerializeField]
    private UITexture _picture;

    [SerializeField]
    private UILabel _rewardsLabel;

    [SerializeField]
    private UIWidget _stripe;

    public bool ShowStripe
    {
        get { return _stripe.alpha > 0f; }
        set { _stripe.alpha = value ? 1f : 0f; }
    }

    public void Init(EventRewards rewards)
    {
        var lines = new StringBuilder();
        Items first = null;
        // A null reward map counts as empty, so the label is cleared and the picture is left as it
        // was.
        foreach (KeyValuePair<int, int> reward in rewards.listRewards ?? new Dictionary<int, int>())
        {
            Items item = ItemsController.Get.GetItem(reward.Key);
            if (item == null)
            {
                continue;
            }
            first = first ?? item;
            lines.AppendFormat("{0} x{1}", item.title, reward.Value).AppendLine();
        }
        _rewardsLabel.text = lines.ToString();
        if (first != null)
        {
            evbenia.ImageLoader.SetImage(_picture, first.pictureAssetName);
        }
    }

    public void Deinit()
    {
        evbenia.ImageLoader.Cleanup(_picture);
    }
}
