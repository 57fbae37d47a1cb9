/*
 * Prepares text for right-to-left display by sending each line through RTLFixerTool.FixLine, after
 * setting that tool's two static options. The mixed-direction overload keeps cased words as they
 * are and fixes runs of other words as groups, with default options.
 */
using System;

namespace I2.Loc
{
	internal class ArabicMapping
	{
		public int from;

		public int to;

		public ArabicMapping(int fromValue, int toValue)
		{
			this.from = fromValue;
			this.to = toValue;
		}
	}
	public class RTLFixer
	{
		public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
		{
			// These are static settings, so they stay in effect for later FixLine calls too.
			RTLFixerTool.ShowTashkeel = showTashkeel;
			RTLFixerTool.UseHinduNumbers = useHinduNumbers;
			if (text.Contains("\n"))
			{
				text = text.Replace("\n", Environment.NewLine);
			}
			if (text.Contains(Environment.NewLine))
			{
				string[] strs = new string[]
				{
					Environment.NewLine
				};
				string[] lines = text.Split(strs, StringSplitOptions.None);
				if (lines.Length == 0)
				{
					return RTLFixerTool.FixLine(text);
				}
				if (lines.Length == 1)
				{
					return RTLFixerTool.FixLine(text);
				}
				// Each line is fixed on its own and rejoined with Environment.NewLine, so line
				// order stays the same.
				string result = RTLFixerTool.FixLine(lines[0]);
				int lineIndex = 1;
				if (lines.Length > 1)
				{
					do
					{
						result = result + Environment.NewLine + RTLFixerTool.FixLine(lines[lineIndex]);
						lineIndex++;
					}
					while (lineIndex < lines.Length);
				}
				return result;
			}
			else
			{
				return RTLFixerTool.FixLine(text);
			}
		}

		public static string Fix(string text, bool isRightToLeft)
		{
			if (!isRightToLeft)
			{
				string[] words = text.Split(new char[]
				{
					' '
				});
				string result = string.Empty;
				string pending = string.Empty;
				foreach (string word in words)
				{
					// A word is kept unchanged when its middle character lowercases to a lowercase
					// letter, for example "abc" has 'b'; uncased words gather in pending.
					if (word.Length > 0 && char.IsLower(word.ToLower()[word.Length / 2]))
					{
						result = result + Fix(pending) + word + " ";
						pending = string.Empty;
					}
					else
					{
						pending = pending + word + " ";
					}
				}
				if (pending != string.Empty)
				{
					result += Fix(pending);
				}
				return result;
			}
			return Fix(text);
		}

		/// <summary>
		/// Defaults: no tashkeel, Hindu numbers on.
		/// </summary>
		public static string Fix(string text)
		{
			return Fix(text, false, true);
		}
	}
}
