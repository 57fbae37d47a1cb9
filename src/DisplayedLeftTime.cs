using System;
using UnityEngine;

public class DisplayedLeftTime : MonoBehaviour
{
	public static string WithoutSquareBracketsAndWithoutZeros(float seconds)
	{
		// The 0.25s nudge lets values just under a whole second land on it, e.g. 89.8s becomes
		// 90.05s and prints "1m30s" rather than "1m29s".
		TimeSpan time = TimeSpan.FromSeconds((double)(seconds + 0.25f));
		string daysText = (time.Days != 0) ? (time.Days.ToString() + "d") : string.Empty;
		string hoursText = (time.Hours != 0) ? (time.Hours.ToString() + "h") : string.Empty;
		string minutesText = (time.Minutes != 0) ? (time.Minutes.ToString() + "m") : string.Empty;
		string secondsText = (time.Seconds != 0) ? (time.Seconds.ToString() + "s") : string.Empty;
		// Anything at or below one second, including zero and negatives, shows as "1s".
		if (time.TotalSeconds <= 1.0)
		{
			return "1s";
		}
		// Zero units are dropped, so 3600s gives "1h".
		return daysText + hoursText + minutesText + secondsText;
	}

	private static string Hours(TimeSpan time)
	{
		// Days are folded into hours, so 90000s gives "25", not "01".
		return ((time.Days * 24 + time.Hours)).ToString().PadLeft(2, '0');
	}

	public static string WithoutSquareBracketsOnlyMinutesAndSeconds(float seconds)
	{
		TimeSpan time = TimeSpan.FromSeconds((double)seconds);
		// Width 1 leaves minutes unpadded and omits hours, e.g. 3725s gives "2:05".
		return Minutes(time, 1) + ":" + Seconds(time);
	}

	public static string WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes(float seconds)
	{
		TimeSpan time = TimeSpan.FromSeconds((double)(seconds + 0.25f));
		string minutesText = Convert.ToInt32(time.Minutes).ToString() + "m";
		if (time.TotalHours < 1.0)
		{
			return minutesText;
		}
		// Floor of TotalHours keeps days, e.g. 90000s gives "25h0m".
		return Convert.ToInt32(Math.Floor(time.TotalHours)).ToString() + "h" + minutesText;
	}

	public static string WithSquareBrackets(float seconds)
	{
		TimeSpan time = TimeSpan.FromSeconds((double)seconds);
		// Leading zero units are dropped, e.g. 65s gives "[01m05s]".
		if (time.Days == 0 && time.Hours == 0 && time.Minutes == 0)
		{
			return "[" + Seconds(time) + "s]";
		}
		if (time.Days == 0 && time.Hours == 0)
		{
			return "[" + Minutes(time, 2) + "m" + Seconds(time) + "s]";
		}
		return "[" + Hours(time) + "h" + Minutes(time, 2) + "m" + Seconds(time) + "s]";
	}

	public static string WithoutSquareBrackets(float seconds)
	{
		TimeSpan time = TimeSpan.FromSeconds((double)seconds);
		return Hours(time) + "h" + Minutes(time, 2) + "m" + Seconds(time) + "s";
	}

	private static string Minutes(TimeSpan time, int width = 2)
	{
		return time.Minutes.ToString().PadLeft(width, '0');
	}

	private static string Seconds(TimeSpan time)
	{
		return time.Seconds.ToString().PadLeft(2, '0');
	}

	public static string WithoutSquareBracketsAndWithoutZerosOnlyMinutes(float seconds)
	{
		// Convert.ToInt32 rounds to nearest, so 90s (1.504 minutes after the nudge) gives "2m".
		return Convert.ToInt32(TimeSpan.FromSeconds((double)(seconds + 0.25f)).TotalMinutes).ToString() + "m";
	}
}
