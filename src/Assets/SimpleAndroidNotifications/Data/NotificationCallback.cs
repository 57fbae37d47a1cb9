/*
 * Plain data holder pairing an integer Id with a string Data payload.
 */
using UnityEngine; 

namespace Assets.SimpleAndroidNotifications.Data
{
    public class NotificationCallback                     
    {
	    public int Id;
	    public string Data;
    }
}
