using UnityEngine;

/// <summary>
/// The battle HUD's round info: two score values, with a lead mark on the side ahead.
/// </summary>
public class RoundInfoController : MonoBehaviour
{
    [SerializeField]
    private UILabel _leftValue;

    [SerializeField]
    private UILabel _rightValue;

    [SerializeField]
    private GameObject _leftLead;

    [SerializeField]
    private GameObject _rightLead;

    private int _left;
    private int _right;

    public void SetLeftValue(int value)
    {
        _left = value;
        _leftValue.text = value.ToString();
    }

    public void SetRightValue(int value)
    {
        _right = value;
        _rightValue.text = value.ToString();
    }

    public void RefreshLeadAnimations()
    {
        _leftLead.SetActive(_left > _right);
        _rightLead.SetActive(_right > _left);
    }
}
