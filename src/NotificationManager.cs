using System;
using Assets.SimpleAndroidNotifications;
using TMPro;
using UnityEngine;

/// <summary>
/// Shadows the library class of the same name, so calls inside must use the full namespace to reach
/// it rather than recursing into this wrapper.
/// </summary>
public class NotificationManager : Singleton<NotificationManager>
{
	protected NotificationManager() { }
	/// <summary>
	/// Arguments pass through unchanged; the icon defaults to Bell.
	/// </summary>
	public static void SendWithAppIcon(TimeSpan A, string B, string AB, Color BB, Assets.SimpleAndroidNotifications.Enums.NotificationIcon AAB = Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Bell, bool BAB = false) {
		Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(A, B, AB, BB, AAB, BAB);
	}
	public static void CancelAll() {
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
	}
}
