/*
 * Shows or hides a match-type badge based on two flags, with the proplay case taking precedence
 * over the private one. Setup stores the flags and refreshes the view at once, and Start reapplies
 * them when the object starts.
 */
using UnityEngine;

public class UIMatchTypeBadge : MonoBehaviour
{
    [SerializeField] private UIBadgeWidget _badge;
    [SerializeField] private GameObject _privateContent;
    [SerializeField] private GameObject _proplayContent;
    private bool _isPrivateMatch = false;
    private bool _isProplayMatch = false;
    
    public void Start()
    {
        UpdateView();
    }

    public void Setup(bool isPrivateMatch, bool isProplayMatch)
    {
        _isPrivateMatch = isPrivateMatch;
        _isProplayMatch = isProplayMatch;
        UpdateView();
    }

    private void UpdateView()
    {
        // Proplay is checked first, so when both flags are true the badge shows the proplay
        // content and title.
        if (_isProplayMatch)
        {
            gameObject.SetActive(true);
            _privateContent.SetActive(false);
            _proplayContent.SetActive(true);
            _badge.Text = Lang.Text("private_match.proplay_switch_title");
            
            return;
        }
        
        if (_isPrivateMatch)
        {
            gameObject.SetActive(true);
            _privateContent.SetActive(true);
            _proplayContent.SetActive(false);
            _badge.Text = Lang.Text("private_match.window_title");
            
            return;
        }
        
        // When neither flag is set, the whole badge object is hidden, not just its content.
        gameObject.SetActive(false);
    }
}
