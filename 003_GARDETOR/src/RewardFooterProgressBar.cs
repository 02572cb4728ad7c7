using UnityEngine;

#pragma warning disable 0108
#pragma warning disable 1591

/// <summary>
/// Виджет отображает прогресс в разных категориях в конце битвы.
/// </summary>
public partial class RewardFooterProgressBar : PlainCacheWidget {
    /// <summary>
    /// Название награды.
    /// </summary>
    public UILabel TitleLabel;
    /// <summary>
    /// Отображение того, насколько изменилась характеристика.
    /// </summary>
    public UILabel DeltaLabel;

    /// <summary>
    /// Левая граница прогресса.
    /// </summary>
    public UILabel LeftValueLabel;
    /// <summary>
    /// Правая граница прогресса.
    /// </summary>
    public UILabel RightValueLabel;
    /// <summary>
    /// Левая иконка.
    /// </summary>
    public UIWidget LeftIcon;
    /// <summary>
    /// Правая иконка.
    /// </summary>
    public UIWidget RightIcon;
    /// <summary>
    /// Шкала прогресса, по которой можно визуально будет отследить изменения.
    /// </summary>
    public UIProgressBar ActiveBar;
    /// <summary>
    /// Шкала сравнения.
    /// </summary>
    public UIProgressBar LazyBar;

    /// <summary>
    /// Установить визуальные компоненты прогресс-бара.
    /// </summary>
    /// <param name="title">Название.</param>
    /// <param name="leftValue">Левое значение.</param>
    /// <param name="leftColor">Левый цвет.</param>
    /// <param name="rightValue">Правое значение.</param>
    /// <param name="rightColor">Правый цвет.</param>
    public void SetupVisuals(string title, string leftValue, Color leftColor, string rightValue, Color rightColor) {
        TitleLabel.text = title;
        LeftValueLabel.text = leftValue;
        RightValueLabel.text = rightValue;
        LeftIcon.color = leftColor;
        RightIcon.color = rightColor;
    }

    /// <summary>
    /// Установить прогресс.
    /// </summary>
    /// <param name="leftLimit">Левая граница.</param>
    /// <param name="rightLimit">Правая граница.</param>
    /// <param name="current">Текущее значение с учетом боя.</param>
    /// <param name="delta">Изменение значения за бой.</param>
    public void SetupProgress(int leftLimit, int rightLimit, int current, int delta) {
        // A delta of 0 counts as red, but then only the lazy bar's color uses it, because no delta
        // text is written.
        LazyColor color = delta > 0 ? GameColors.GreenStyle : GameColors.RedStyle;
        if (delta != 0) {
            // The format shows the sign: 5 gives "+5" and -3 gives "-3". The old text stays when
            // delta is 0.
            DeltaLabel.text = string.Format("[{1}]{0:+#;-#;0}[-]", delta, color.Value);
        }

        var start = current - delta;
        var end = current;
        var currentValue = 1f;
        var compareValue = 1f;
        // When both limits are equal, both bars fill completely and division by zero is avoided.
        if (leftLimit != rightLimit) {
            // For example, limits 100 and 200 with current 180 and delta 30 give a start of 150,
            // which is 0.5, and an end of 180, which is 0.8.
            currentValue = (float)(start - leftLimit) / (rightLimit - leftLimit);
            compareValue = (float)(end - leftLimit) / (rightLimit - leftLimit);
        }

        ActiveBar.value = currentValue;
        LazyBar.value = currentValue;
        // On a gain, the lazy bar grows ahead of the active bar. On a loss, the active bar shrinks
        // and shows the lazy bar behind it. Both move over 2 seconds.
        if (delta >= 0) {
            TweenAction.Begin(gameObject, 2.0f, (float factor, bool isFinished) => {
                if (!isFinished) {
                    LazyBar.value = currentValue + factor * (compareValue - currentValue);
                } else {
                    LazyBar.value = compareValue;
                }
            });
        }
        else {
            TweenAction.Begin(gameObject, 2.0f, (float factor, bool isFinished) => {
                if (!isFinished) {
                    ActiveBar.value = currentValue + factor * (compareValue - currentValue);
                } else {
                    ActiveBar.value = compareValue;
                }
            });
        }

        LazyBar.foregroundWidget.color = color.Color;
    }

    void Update() {
    }
}
