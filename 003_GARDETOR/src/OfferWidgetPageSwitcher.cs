/*
 * Switches an offer widget between a content page and an info page by playing show and hide
 * animation states, and keeps two toggle buttons in step with that choice. Start sets the initial
 * pages and localized titles, and wires each button's click to the matching Show method. Every
 * change to the page or to IsButtonVisible ends in UpdateButtons, so at most one button is active:
 * the one leading to the page not shown.
 */
using UnityEngine;

public class OfferWidgetPageSwitcher : MonoBehaviour
{
    [Header("Animations")]
    [SerializeField] private UIAnimationController _contentPageAnimation;
    [SerializeField] private UIAnimationController _infoPageAnimation;

    [Header("Labels")]
    [SerializeField] private UILabel _showContentButtonTitle;
    [SerializeField] private UILabel _showInfoButtonTitle;

    [Header("Buttons")]
    [SerializeField] private UIButton _showInfoButton;
    [SerializeField] private UIButton _showContentButton;

    private bool _isButtonVisible = false;
    private bool _isInfoPageActive = false;

    public bool IsButtonVisible
    {
        get => _isButtonVisible;
        set
        {
            if (_isButtonVisible != value)
            {
                _isButtonVisible = value;
                UpdateButtons();
            }
        }
    }

    public bool IsInfoPageActive()
    {
        return _isInfoPageActive;
    }

    protected void Start()
    {
        // Samples the states at 1 instead of playing them, so the opening layout is applied at
        // once and matches _isInfoPageActive being false.
        _contentPageAnimation.SampleState(UIAnimationState.UIAnimationStates.OnElementShow, 1f);
        _infoPageAnimation.SampleState(UIAnimationState.UIAnimationStates.OnElementHide, 1f);

        _showInfoButtonTitle.text = Lang.Text("widget.offer.showinfo", null);
        _showContentButtonTitle.text = Lang.Text("widget.offer.showcontent", null);

        // EventDelegate.Set replaces any handlers already on onClick rather than adding to them.
        EventDelegate.Set(_showInfoButton.onClick, () =>
        {
            ShowInfoPage();
        });

        EventDelegate.Set(_showContentButton.onClick, () =>
        {
            ShowContentPage();
        });

        // With both flags false at this point, both buttons start hidden.
        UpdateButtons();
    }

    public void ShowInfoPage()
    {
        _isInfoPageActive = true;
        _infoPageAnimation.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
        _contentPageAnimation.PlayState(UIAnimationState.UIAnimationStates.OnElementHide);
        UpdateButtons();
    }

    public void ShowContentPage()
    {
        _isInfoPageActive = false;
        _infoPageAnimation.PlayState(UIAnimationState.UIAnimationStates.OnElementHide);
        _contentPageAnimation.PlayState(UIAnimationState.UIAnimationStates.OnElementShow);
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        // For example, with IsButtonVisible true and the info page showing, only the content
        // button is active; with IsButtonVisible false, both are hidden whatever the page.
        _showInfoButton.gameObject.SetActive(_isButtonVisible && !_isInfoPageActive);
        _showContentButton.gameObject.SetActive(_isButtonVisible && _isInfoPageActive);
    }
}
