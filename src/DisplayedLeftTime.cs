using System;
using UnityEngine;

public class DisplayedLeftTime : MonoBehaviour
{
	public static string WithoutSquareBracketsAndWithoutZeros(float A)
	{
		// Adds a quarter second before splitting so a value just under a whole second, such as
		// 59.8, shows as 1m rather than 59s.
		TimeSpan a = TimeSpan.FromSeconds((double)(A + 0.25f));
		string b = (a.Days != 0) ? (a.Days.ToString() + "d") : string.Empty;
		string e = (a.Hours != 0) ? (a.Hours.ToString() + "h") : string.Empty;
		string i = (a.Minutes != 0) ? (a.Minutes.ToString() + "m") : string.Empty;
		string q = (a.Seconds != 0) ? (a.Seconds.ToString() + "s") : string.Empty;
		// Anything at or below one second, including zero and negative input, shows as "1s" so the
		// display never goes blank.
		if (a.TotalSeconds <= 1.0)
		{
			return "1s";
		}
		return b + e + i + q;
	}

	private static string Hours(TimeSpan A)
	{
		// Days fold into the hour count, so 1 day 3 hours gives "27"; padding only widens to two
		// digits, larger counts stay longer.
		return ((A.Days * 24 + A.Hours)).ToString().PadLeft(2, '0');
	}

	public static string WithoutSquareBracketsOnlyMinutesAndSeconds(float A)
	{
		TimeSpan a = TimeSpan.FromSeconds((double)A);
		return Minutes(a, 1) + ":" + Seconds(a);
	}

	public static string WithoutSquareBracketsAndWithoutZerosOnlyHoursAndMinutes(float A)
	{
		TimeSpan a = TimeSpan.FromSeconds((double)(A + 0.25f));
		string text = Convert.ToInt32(a.Minutes).ToString() + "m";
		if (a.TotalHours < 1.0)
		{
			return text;
		}
		// Whole hours are floored; minutes come from the component, so 3725 seconds gives "1h2m".
		return Convert.ToInt32(Math.Floor(a.TotalHours)).ToString() + "h" + text;
	}

	public static string WithSquareBrackets(float A)
	{
		TimeSpan a = TimeSpan.FromSeconds((double)A);
		if (a.Days == 0 && a.Hours == 0 && a.Minutes == 0)
		{
			return "[" + Seconds(a) + "s]";
		}
		if (a.Days == 0 && a.Hours == 0)
		{
			return "[" + Minutes(a, 2) + "m" + Seconds(a) + "s]";
		}
		return "[" + Hours(a) + "h" + Minutes(a, 2) + "m" + Seconds(a) + "s]";
	}

	public static string WithoutSquareBrackets(float A)
	{
		TimeSpan a = TimeSpan.FromSeconds((double)A);
		return Hours(a) + "h" + Minutes(a, 2) + "m" + Seconds(a) + "s";
	}

	private static string Minutes(TimeSpan A, int B = 2)
	{
		return A.Minutes.ToString().PadLeft(B, '0');
	}

	private static string Seconds(TimeSpan A)
	{
		return A.Seconds.ToString().PadLeft(2, '0');
	}

	public static string WithoutSquareBracketsAndWithoutZerosOnlyMinutes(float A)
	{
		// Convert.ToInt32 rounds half to even rather than truncating, so 89.8 seconds (1.5
		// minutes) gives "2m".
		return Convert.ToInt32(TimeSpan.FromSeconds((double)(A + 0.25f)).TotalMinutes).ToString() + "m";
	}
}
