using UnityEngine;

/// <summary>
/// A progress line with its count, such as "3/10".
/// </summary>
public class ItemLineProgressBar : MonoBehaviour
{
    [SerializeField]
    private UIProgressBar _bar;

    [SerializeField]
    private UILabel _label;

    public void Init(int current, int max)
    {
        _bar.value = max > 0 ? Mathf.Clamp01((float)current / max) : 0f;
        _label.text = current + "/" + max;
    }
}
