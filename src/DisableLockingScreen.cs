/*
 * Stops the device screen from dimming or locking once this component starts.
 */
using UnityEngine;

public class DisableLockingScreen : MonoBehaviour
{
    private void Start()
    {
        // -1 equals SleepTimeout.NeverSleep; the setting applies app-wide.
        Screen.sleepTimeout = -1;
    }
}
