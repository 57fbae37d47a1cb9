/*
 * Passes notification scheduling and cancel calls straight through to the
 * SimpleAndroidNotifications plugin from a singleton type that carries the plugin's class name.
 */
using System;
using Assets.SimpleAndroidNotifications;
using TMPro;
using UnityEngine;

public class NotificationManager : Singleton<NotificationManager>
{
	protected NotificationManager() { }
	public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, Assets.SimpleAndroidNotifications.Enums.NotificationIcon smallIcon = Assets.SimpleAndroidNotifications.Enums.NotificationIcon.Bell, bool silent = false) {
		// The plugin class is fully qualified because this class has the same short name.
		Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(delay, title, message, smallIconColor, smallIcon, silent);
	}
	public static void CancelAll() {
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
	}
}
