using PrideRen.EventModel;

/// <summary>
/// The battle tutorial reached a node; its tip is to be shown.
/// </summary>
public class TutorialNodeConsumed : CompositeEvent<TutorialNodes>
{
}
