using System.Collections.Generic;

/// <summary>
/// General item mapper interface. Will be used by artsenal menu
/// To provide versatile mechenics to remapping raw data into new display items together
/// with initialize itself.
/// EG: in art menu rune identified by item and
/// rarity so multiple items can be displayed as one
/// </summary>
public interface IItemMapper<TSource, TDest>
{
    /// <summary>
    /// Maps list of TSource items to list of TDest.
    /// </summary>
    /// <param name="rawItems">List of raw data, required to proccess.</param>
    /// <returns>List of mapped display items.</returns>
    List<TDest> MapToItems(List<TSource> rawItems);
}
