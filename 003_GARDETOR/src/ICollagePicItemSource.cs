/*
 * Supplies the raw CollagePic list for a given LobbyAdverts offer.
 */
using System.Collections.Generic;

public interface ICollagePicItemSource
{
    List<CollagePic> GetRawItems(LobbyAdverts offer);
}
