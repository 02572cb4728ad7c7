/*
 * A plain data record of one task goal: its texts, hint, client data and cost map, with no
 * behaviour.
 */
using System.Collections.Generic;

public class GenericTaskGoals
{
    public int id;
    public string title;
    public int order;
    public string description;
    public bool optional;
    public string hintLabel;
    public int hintCounter;
    public string clientData;
    public Dictionary<int, int> cost;
}
