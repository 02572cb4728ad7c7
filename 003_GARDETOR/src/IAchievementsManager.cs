/*
 * Achievement contract of void methods plus one event carrying a string and a bool.
 */
using System;

public interface IAchievementsManager
{
	event Action<string, bool> AchievementUnlockingFinished;
	void ShowAchievements();
	void TrySendAchievement(string achievementId);
	void SendAllAchievements();
	void ResetAchievemetSendQueue();
}
