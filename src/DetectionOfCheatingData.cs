/*
 * Holds recent start or resume dates, a detection count and an upload-failure flag.
 */
using System;
using System.Collections.Generic;

public class DetectionOfCheatingData
{
    public List<DateTime> datesWhenGameStartedOrResumed = new List<DateTime>();
    public int cheatingWasDetected = 0;
    public bool detectionOfCheatingWasNotSavedOnline;
}
