/*
 * Widget contract exposing its root UIPanel and GameObject, plus Init taking a bool.
 */
using UnityEngine;

public interface IBattleHudRoundInfoWidget
{
	UIPanel GetRootPanel();

	GameObject GetGameObject();

	void Init(bool enabled);
}
