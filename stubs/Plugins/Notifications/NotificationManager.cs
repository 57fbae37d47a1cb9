// Stands in for the Simple Android Notifications plug-in (an Asset Store package; its Android side
// is not in the tree): NotificationManager and the NotificationIcon enum as the game calls them.
// A notification is kept in the list of scheduled ones and logged; CancelAll cancels them all.
using System;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications.Enums;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications.Enums
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Dollar,
        Return
    }
}

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>A scheduled notification.</summary>
    public class NotificationParams
    {
        public int Id;
        public DateTime FireTime;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public Color SmallIconColor;
        public NotificationIcon SmallIcon;
        public bool Silent;
    }

    public static class NotificationManager
    {
        private static readonly List<NotificationParams> scheduled = new List<NotificationParams>();
        private static int lastId;

        /// <summary>The notifications scheduled and not cancelled, in the order they were sent.</summary>
        public static IList<NotificationParams> Scheduled
        {
            get { return scheduled.AsReadOnly(); }
        }

        /// <summary>Schedules a notification shown with the app's icon after delay; returns its id.</summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell, bool silent = false)
        {
            NotificationParams notification = new NotificationParams
            {
                Id = ++lastId,
                FireTime = DateTime.Now + delay,
                Delay = delay,
                Title = title,
                Message = message,
                SmallIconColor = smallIconColor,
                SmallIcon = smallIcon,
                Silent = silent
            };
            scheduled.Add(notification);
            Debug.Log(string.Format("[Notifications] #{0} in {1}: {2}: {3}", notification.Id, delay, title, message));
            return notification.Id;
        }

        public static void CancelAll()
        {
            Debug.Log(string.Format("[Notifications] cancelled all ({0})", scheduled.Count));
            scheduled.Clear();
        }
    }
}
