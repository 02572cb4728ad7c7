/*
 * Builds the news list. News mail is fetched and sorted in place with CompareMail, and one pooled
 * NTVNewsBlock is spawned per item under the vertical layout. Unread items are counted into the
 * counter label, and the layout is aligned once at the end. Expanding or collapsing any block
 * realigns the list and clamps the scroll, and Terminate disposes the pool after the base call.
 */
using System.Collections.Generic;
using UnityEngine;

public class NTVNewsWrapper : NeoContentWrapper
{
    public NTVNewsBlock newsPrefab;
    public UIAnimationController slidingAnimator;
    public UIScrollView newsScroll;
    public NTVVerticalLayout newsAnchor;
    public UILabel newMessagesCounter;

    private ObjectPool _newsPool;

    protected override void Initialize()
    {
        base.Initialize();
        _newsPool = new ObjectPool();
        var news = MailController.Get.GetMessages(MailMessageVO.Types.News);
        var count = 0;
        SortNews(news);
        for (int i = 0, length = news.Count; i < length; i++)
        {
            var newsData = news[i];

            var newsInstance = _newsPool.Spawn(newsPrefab.gameObject).GetComponent<NTVNewsBlock>();
            newsInstance.transform.SetParent(newsAnchor.transform);
            newsInstance.transform.localScale = Vector3.one;
            newsInstance.transform.localPosition = Vector3.zero;
            newsInstance.Init(newsData);
            newsInstance.onVisualStyleChanged += OnVisualStyleChanged;
            // Dragging on a news block scrolls the news view.
            newsInstance.GetComponent<UIDragScrollView>().scrollView = newsScroll;

            if (MailController.Get.IsMailUnread(newsData))
            {
                count++;
            }
        }
        // The counter reflects unread state at build time only.
        newMessagesCounter.text = count.ToString();
        newsAnchor.Align();
    }

    private void SortNews(List<MailMessageVO> news)
    {
        news.Sort(MailMessageVO.CompareMail);
    }

    private void OnVisualStyleChanged(NTVNewsBlock expandedNews)
    {
        newsAnchor.Align();
        // Bounds are recomputed before clamping so the scroll uses the new content height.
        newsScroll.InvalidateBounds();
        newsScroll.RestrictWithinBounds(true);
    }

    public override void SetVisible(bool visible, bool useAnimator = true)
    {
        base.SetVisible(visible, useAnimator);

        if (visible)
        {
            slidingAnimator.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
        }
    }

    protected override void Terminate()
    {
        base.Terminate();
        _newsPool.Dispose();
    }
}
