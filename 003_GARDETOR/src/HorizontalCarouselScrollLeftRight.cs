/*
 * Extends the carousel with one-step scrolling: it remembers the container last passed to
 * ContentChosen and, on request, queues a SpringState toward that container's neighbour in the
 * list.
 */
using System.Collections.Generic;

public abstract class HorizontalCarouselScrollLeftRight : HorizontalCarousel
{
    private ItemContainer _currentContainer;

    public override void Init(List<IMetaContentData> contents)
    {
        base.Init(contents);
        ContentChosen += OnContentChosen;
    }

    /// <summary>
    /// Does nothing until some container has been chosen, or when the chosen one is already first.
    /// The list order matches screen order, so index i - 1 is the neighbour on the left.
    /// </summary>
    public void ScrollToLeft()
    {
        if (_currentContainer == null)
        {
            return;
        }
        for (var i = 0; i < ItemContainers.Count; i++)
        {
            if (ItemContainers[i] == _currentContainer && i > 0)
            {
                ChangeState(new SpringState(ItemContainers[i - 1]));
            }
        }
    }

    public void ScrollToRight()
    {
        if (_currentContainer == null)
        {
            return;
        }
        for (var i = 0; i < ItemContainers.Count; i++)
        {
            if (ItemContainers[i] == _currentContainer && i < ItemContainers.Count - 1)
            {
                ChangeState(new SpringState(ItemContainers[i + 1]));
            }
        }
    }

    private void OnContentChosen(ItemContainer container)
    {
        _currentContainer = container;
    }

    public override void Deinit()
    {
        base.Deinit();
        ContentChosen -= OnContentChosen;
    }
}
