using UnityEngine;

/// <summary>
/// A round diagram of up to three shares, with its title and, in the middle, the ratio of the first
/// share to the second or a text.
/// </summary>
public class RoundDiagrammTrimple : MonoBehaviour
{
    public UIBasicSprite firstPart;
    public UIBasicSprite secondPart;
    public UIBasicSprite thirdPart;
    public UILabel titleLabel;
    public UILabel centerLabel;

    public void UpdateValues(int third, int first, int second, string title, bool showFactor, string centerText = null)
    {
        float total = first + second + third;
        firstPart.fillAmount = total > 0 ? first / total : 0f;
        secondPart.fillAmount = total > 0 ? second / total : 0f;
        thirdPart.fillAmount = total > 0 ? third / total : 0f;
        titleLabel.text = title;
        centerLabel.text = !showFactor ? centerText : second > 0 ? (first / (float)second).ToString("0.##") : first.ToString();
    }
}
