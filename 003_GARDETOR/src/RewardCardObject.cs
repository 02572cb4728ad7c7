using UnityEngine;

#pragma warning disable 0108
#pragma warning disable 1591

/// <summary>
/// Объект приза. Имеет внешний вид и звуки.
/// </summary>
public partial class RewardCardObject : MonoBehaviour {
    /// <summary>
    /// Анимации
    /// </summary>
    public Animator Animator;
    /// <summary>
    /// Отрисовщик иконки.
    /// </summary>
    public Renderer IconRenderer;
    /// <summary>
    /// These are names of Animator triggers and must match the controller's parameter names.
    /// </summary>
    public string AppearTriggerName;
    public string RewardTriggerName;
    public string ItemTriggerName;
    public AudioClip RewardSound;
    public AudioClip ItemSound;

    /// <summary>
    /// Воспроизвести анимацию появления.
    /// </summary>
    public void StartAppear() {
        Animator.SetTrigger(AppearTriggerName);
    }

    /// <summary>
    /// Перейти к показу вознаграждения с иконкой.
    /// </summary>
    /// <param name="iconTexture">Иконка.</param>
    public void ShowReward(Texture2D iconTexture) {
        // Reading .material makes a material instance for this renderer, so other cards that share
        // the material are not changed.
        IconRenderer.material.mainTexture = iconTexture;
        NGUITools.PlaySound(RewardSound);
        Animator.SetTrigger(RewardTriggerName);
    }

    /// <summary>
    /// Перейти к показу предмета с иконкой.
    /// </summary>
    /// <param name="iconTexture">Иконка.</param>
    public void ShowItem(Texture2D iconTexture) {
        IconRenderer.material.mainTexture = iconTexture;
        NGUITools.PlaySound(ItemSound);
        Animator.SetTrigger(ItemTriggerName);
    }
}
