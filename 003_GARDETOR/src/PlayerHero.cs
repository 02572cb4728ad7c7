using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's hero in the lobby: the view closes in on the part that a shop tab dresses.
/// </summary>
public class PlayerHero : MonoBehaviour
{
    public Transform view;

    /// <summary>
    /// Where the view stands for each tab, by ItemTab; a tab without a place leaves the view.
    /// </summary>
    public List<Transform> zoomPoints = new List<Transform>();

    public void ZoomIn(ItemTab tab)
    {
        if ((int)tab < zoomPoints.Count)
        {
            view.position = zoomPoints[(int)tab].position;
        }
    }
}
