/*
 * Content record of a reward; EventsController.GetEventRewards looks these up by id.
 */
using System.Collections.Generic;

public class EventRewards
{
    public int id;
    public string title;
    public int positionFrom;
    public int positionTo;
    public Dictionary<int, int> listRewards;
    public string textPlaces;
}
