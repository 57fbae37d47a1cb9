/*
 * Computes the next 23:00 cutoff from a given time, with a test switch that returns ten seconds
 * from now instead.
 */
using System;
using UnityEngine;

public class PeriodOfTime {
	public static DateTime GetEveningDateTime() {
		DateTime result;
		if (Singleton<Testing>.Instance != null && Singleton<Testing>.Instance.dailyLoginShorterTime) {
			result = DateTime.UtcNow.AddSeconds(10.0);
		}
		else {
			result = GetNextDateTime( DateTime.UtcNow );
		}

		return result;
	}

	public static DateTime GetEveningDateTime(DateTime dateTime) {
		return GetNextDateTime( dateTime );
	}

	private static DateTime GetNextDateTime(DateTime dateTimeUtc) {
		DateTime nextDateTime = new DateTime(dateTimeUtc.Year, dateTimeUtc.Month, dateTimeUtc.Day, 23, 0, 0);
		// Exactly 23:00 keeps the same day; for example 23:30 rolls to 23:00 on the next day.
		if (dateTimeUtc > nextDateTime) {
			nextDateTime = nextDateTime.AddDays(1.0);
		}

		return nextDateTime;
	}
}
