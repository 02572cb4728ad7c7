/*
 * These are the records of the content's chestDecorations table, which ContentMap stores by id.
 */
using System.Collections.Generic;

public class ChestDecorations
{
    public int itemId;
    public Dictionary<int, string> contentDropInfo;
}
