/*
 * Turns a timestamp string into a DateTime, either from an Int64 in DateTime binary form or from
 * fixed-layout date text with a trailing offset that is removed.
 */
using System;

public class ParseDateTime
{
	public static DateTime GetDate(string _binary)
	{
		return DateTime.FromBinary(Convert.ToInt64(_binary));
	}

	public static DateTime GetDate(string _date, string _binary)
	{
		if (string.IsNullOrEmpty(_date))
		{
			return DateTime.FromBinary(Convert.ToInt64(_binary));
		}
		// Fields are read at fixed character positions, so the text must follow that layout
		// exactly.
		int year = Convert.ToInt32(_date.Substring(0, 4));
		int month = Convert.ToInt32(_date.Substring(5, 2));
		int day = Convert.ToInt32(_date.Substring(8, 2));
		int hour = Convert.ToInt32(_date.Substring(11, 2));
		int minute = Convert.ToInt32(_date.Substring(14, 2));
		int second = Convert.ToInt32(_date.Substring(17, 2));
		int hours = Convert.ToInt32(_date.Substring(_date.Length - 5, 2));
		bool subtraction = _date.Substring(_date.Length - 6, 1).Equals("-");
		DateTime date = new DateTime(year, month, day, hour, minute, second);
		// A trailing -05:00 with time 10:00:00 adds five hours, giving 15:00:00.
		return date.AddHours((double)(hours * (subtraction ? 1 : -1)));
	}
}
