/*
 * Builds the rows of an event reward list. Each row shows a position range title beside a reward
 * board for one EventRewards entry, with a splitter between rows. The controller instantiates and
 * destroys row prefabs for the recycling scroller.
 */
using GI.ControlTools;
using UnityEngine;

public class EventRewardItem : ScrollerWrapperBase< EventRewards >
{
    [SerializeField]
    private HalloRewardBoard _rewardBoard;
    [SerializeField]
    private UILabel _positionRange;
    [SerializeField]
    private UIWidget _widget;
    [SerializeField]
    private UISprite _splitter;
    [SerializeField]
    private UIWidget _splitterContainer;

    public override void OnLoad( EventRewards content )
    {
        base.OnLoad( content );
        // Empty entries are dropped, so repeated spaces do not count. A title of exactly two
        // words, such as "a b", is shown as "a" and "b" on two lines. Any other title is shown
        // unchanged.
        string[] parts = content.title.Split( new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries );
        _positionRange.text = parts.Length == 2
            ? string.Format( "{0}{1}{2}", parts[0], System.Environment.NewLine, parts[1] )
            : content.title;

        _rewardBoard.Init( content );

        // The board's stripe is turned off after Init.
        _rewardBoard.ShowStripe = false;

        // No splitter is drawn below the last row.
        _splitterContainer.alpha = IsLast ? 0f : 1f;
    }

    public override void OnResetView()
    {
        base.OnResetView();
        // The row widget and splitter are re-anchored to the current container each time the view
        // resets.
        _widget.SetAnchor( Container.transform );
        _splitter.SetAnchor( Container.transform );
    }

    public override void OnUnload()
    {
        base.OnUnload();
        // Releases what Init set up on the reward board, so the row can be reused.
        _rewardBoard.Deinit();
    }
}

public class EventRewardsContentController : ScrollerContentController< EventRewards >
{
    protected override ScrollerWrapperBase< EventRewards > CreateItemContainer()
    {
        return GameObject.Instantiate< GameObject >( _itemPrefab ).GetComponent< ScrollerWrapperBase< EventRewards > >();
    }

    protected override void DestroyItemContainer( ScrollerWrapperBase< EventRewards > itemContainer )
    {
        UnityEngine.Object.Destroy( itemContainer.gameObject );
    }
}

public class EventRewardsRecycler : ScrollerRecyclerBase< EventRewards > { }
