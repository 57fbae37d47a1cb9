using UnityEngine;

/// <summary>
/// On the "Achievement unlocked animation" popup. isPlaying is set by AchievementsPanel when it
/// shows the popup, so that popups don't overlap, and cleared when the popup goes away.
/// </summary>
public class AchievementUnlockedAnimation : MonoBehaviour
{
	public static bool isPlaying;

	void OnDestroy()
	{
		isPlaying = false;
	}
}
