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
		public static string Fix(string text, bool optionA, bool optionB)
		{
			// Options are static fields, so they apply to every later call until changed.
			RTLFixerTool.ShowTashkeel = optionA;
			RTLFixerTool.UseHinduNumbers = optionB;
			if (text.Contains("\n"))
			{
				// Bare "\n" is normalised first so the split on Environment.NewLine catches every
				// line break.
				text = text.Replace("\n", Environment.NewLine);
			}
			if (text.Contains(Environment.NewLine))
			{
				string[] strs = new string[]
				{
					Environment.NewLine
				};
				string[] array = text.Split(strs, StringSplitOptions.None);
				if (array.Length == 0)
				{
					return RTLFixerTool.FixLine(text);
				}
				if (array.Length == 1)
				{
					return RTLFixerTool.FixLine(text);
				}
				string result = RTLFixerTool.FixLine(array[0]);
				int num = 1;
				if (array.Length > 1)
				{
					do
					{
						result = result + Environment.NewLine + RTLFixerTool.FixLine(array[num]);
						num++;
					}
					while (num < array.Length);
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
				string[] array = text.Split(new char[]
				{
					' '
				});
				string result = string.Empty;
				string pending = string.Empty;
				foreach (string word in array)
				{
					// A word counts as Latin when its middle character is a letter that has a
					// lowercase form; Arabic letters have none, so they fail this test and are
					// buffered.
					if (word.Length > 0 && char.IsLower(word.ToLower()[word.Length / 2]))
					{
						// Buffered non-Latin words are fixed as one run, so each word keeps its
						// place among them.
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

		public static string Fix(string text)
		{
			return Fix(text, false, true);
		}
	}
}
