/*
 * Holds a free-crystal reward amount and a remaining-time value per notification type.
 */
using System.Collections.Generic;

public class NotificationsData
{
    public int freeCrystalsReward;
    public Dictionary<NotificationType, float> timeLeftToShowNotifications = new Dictionary<NotificationType, float>();
}
