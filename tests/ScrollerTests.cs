/*
 * Exercises a recycling scroll list of ten strings. RowsController creates plain rows and records
 * each one in Made, and the list object's local position decides which strings sit in rows. The
 * recycler is wired into the controller's private _recycler field through reflection before Init.
 * Shown lists the filled rows from top to bottom by their local y.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GI.ControlTools;
using UnityEngine;
using Xunit;

public class ScrollerTests
{
    public ScrollerTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void ListShowsTheRowsInViewAndRecyclesThemWhileScrolling()
    {
        var list = new GameObject("list");
        var recycler = list.AddComponent<ScrollerRecyclerBase<string>>();
        var controller = list.AddComponent<RowsController>();
        typeof(ScrollerContentController<string>).GetField("_recycler", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(controller, recycler);
        var rows = Enumerable.Range(0, 10).Select(i => "row " + i).ToList();

        // With row 7 passed to Init, the list opens at its end, showing rows 6 to 9.
        controller.Init("row 7");
        controller.Reload(rows);
        Assert.Equal(rows.Skip(6), controller.Shown());
        Assert.True(controller.Made.Single(r => r.Content == "row 9").IsLast);

        // Moving the list up by 150 scrolls it so rows 1 to 5 show, still using five rows. Row 3
        // sits at y -300, so rows are spaced 100 apart starting from 0.
        list.transform.localPosition = new Vector3(0f, 150f, 0f);
        Engine.Step();
        Assert.Equal(rows.Skip(1).Take(5), controller.Shown());
        Assert.Equal(5, controller.Made.Count);
        Assert.Equal(-300f, controller.Made.Single(r => r.Content == "row 3").Container.transform.localPosition.y);

        // Deinit destroys the rows. Unity's overloaded == reports destroyed objects as null, which
        // is why the check uses == and not Assert.Null.
        controller.Deinit();
        Engine.Step();
        Assert.All(controller.Made, row => Assert.True(row == null));
    }

    private class Row : ScrollerWrapperBase<string>
    {
    }

    private class RowsController : ScrollerContentController<string>
    {
        public readonly List<Row> Made = new List<Row>();

        public IEnumerable<string> Shown()
        {
            // Rows without content are left out, and ordering by -y lists the rest from top to
            // bottom.
            return Made.Where(r => r.Content != null).OrderBy(r => -r.Container.transform.localPosition.y).Select(r => r.Content);
        }

        /// <summary>
        /// Each created row is recorded, so the test can count and inspect the rows after
        /// recycling.
        /// </summary>
        protected override ScrollerWrapperBase<string> CreateItemContainer()
        {
            var row = new GameObject("row").AddComponent<Row>();
            Made.Add(row);
            return row;
        }

        protected override void DestroyItemContainer(ScrollerWrapperBase<string> itemContainer)
        {
            Object.Destroy(itemContainer.gameObject);
        }
    }
}
