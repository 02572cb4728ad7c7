using UnityEngine;

/// <summary>
/// One picture of a tutorial tip, animated by its preset and placed by its alignment.
/// </summary>
public class NTVTutorialTipEntry : PlainCacheWidget
{
    public UITexture picture;

    [SerializeField]
    private Animator _animator;

    public void PlayAnimation(int preset)
    {
        _animator.SetTrigger(preset.ToString());
    }

    /// <summary>
    /// Centres the picture on the left edge (0), the middle (1) or the right edge (2) of the tip area.
    /// </summary>
    public void SetupAnchors(int alignment)
    {
        picture.SetAnchor(transform.parent);
        picture.leftAnchor.relative = picture.rightAnchor.relative = alignment * 0.5f;
        picture.leftAnchor.absolute = -picture.width / 2;
        picture.rightAnchor.absolute = picture.width / 2;
        picture.UpdateAnchors();
    }
}
