/*
 * Formats counts as short text for display: values from one thousand up are divided by the largest
 * matching power of a thousand, cut to three characters by FormatText, and given a suffix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class DisplayedAmount
{
	public static string GetDisplayedAmount(ulong amount)
	{
		List<string> suffixes = new List<string>
		{
			"K",
			"M",
			"aa",
			"ab",
			"ac",
			"ad"
		};
		// Checks run from largest to smallest, so the first match picks the suffix.
		if (amount >= 1000000000000000000uL)
		{
			return FormatText((Convert.ToDouble(amount) / 1E+18).ToString()) + suffixes[5];
		}
		if (amount >= 1000000000000000uL)
		{
			return FormatText((Convert.ToDouble(amount) / 1E+15).ToString()) + suffixes[4];
		}
		if (amount >= 1000000000000uL)
		{
			return FormatText((Convert.ToDouble(amount) / 1E+12).ToString()) + suffixes[3];
		}
		if (amount >= 1000000000uL)
		{
			return FormatText((Convert.ToDouble(amount) / 1E+09).ToString()) + suffixes[2];
		}
		if (amount >= 1000000uL)
		{
			return FormatText((Convert.ToDouble(amount) / 1E+06).ToString()) + suffixes[1];
		}
		if (amount >= 1000uL)
		{
			// Example: 12345 gives 12.345, which FormatText cuts to "12", so the result is "12K".
			return FormatText((Convert.ToDouble(amount) / 1000.0).ToString()) + suffixes[0];
		}
		return amount.ToString();
	}

	public static string GetDisplayedAmount(long amount)
	{
		return GetDisplayedAmount((ulong)amount);
	}

	public static string GetDisplayedAmountWithSpaces(long amount)
	{
		// The invariant format object is read-only, so a clone is needed before changing the
		// separator.
		NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
		format.NumberGroupSeparator = " ";
		return amount.ToString("#,0", format);
	}

	public static string Get(float value)
	{
		return value.ToString("0.##");
	}

	private static string FormatText(string text)
	{
		// ToString() uses the current culture, which may write a comma as the decimal mark.
		text = text.Replace(",", ".");
		int maxLength = 3;
		if (text.Length < maxLength)
		{
			return text;
		}
		text = text.Substring(0, maxLength);
		if (text[text.Length - 1] == '.')
		{
			return text.Replace(".", string.Empty);
		}
		// Example: 1.05 is cut to "1.0", which becomes "1".
		return text.Replace(".0", string.Empty);
	}
}
