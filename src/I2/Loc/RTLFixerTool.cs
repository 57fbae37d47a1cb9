/*
 * Reshapes one line of right-to-left text into contextual letter forms in reversed order. FixLine
 * strips the marks handled by RemoveTashkeel and maps each character through
 * ArabicTable.ArabicMapper. It then picks a form for each letter with IsMiddleLetter,
 * IsFinishingLetter and IsLeadingLetter, optionally puts the marks back with ReturnTashkeel, and
 * reverses the line while keeping runs of digits, Latin letters and symbols in reading order. The
 * two static flags are shared by every call and are read while FixLine runs, so they must be set
 * beforehand.
 */
using System.Collections.Generic;
using System;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
	internal class RTLFixerTool
	{
		/// <summary>
		/// Read on every FixLine call. When true, ASCII digits 0-9 in the output become the ten
		/// digit characters listed in FixLine, while the letters array used for the context tests
		/// keeps the ASCII digits.
		/// </summary>
		internal static bool UseHinduNumbers;
		/// <summary>
		/// True when the letter joins on both sides. Neither it nor the previous character may be
		/// in the fixed set of listed code points, and the previous may not be punctuation, '&lt;',
		/// '&gt;', space or '*'. The next may not be space, '\r', a digit, a symbol or punctuation.
		/// Index 0 and the last index always give false, which keeps index - 1 and index + 1 inside
		/// the array.
		/// </summary>
		internal static bool IsMiddleLetter(char[] letters, int index)
		{
			bool currentConnects = index == 0 ? false : letters[index] != 65165 && letters[index] != 65193 && letters[index] != 65195 && letters[index] != 65197 && letters[index] != 65199 && letters[index] != 64394 && letters[index] != 65261 && letters[index] != 65153 && letters[index] != 65155 && letters[index] != 65159 && letters[index] != 65157 && !(letters[index] == 65152);
			bool previousConnects = index == 0 ? false : letters[index - 1] != 65165 && letters[index - 1] != 65193 && letters[index - 1] != 65195 && letters[index - 1] != 65197 && letters[index - 1] != 65199 && letters[index - 1] != 64394 && letters[index - 1] != 65261 && letters[index - 1] != 65153 && letters[index - 1] != 65155 && letters[index - 1] != 65159 && letters[index - 1] != 65157 && letters[index - 1] != 65152 && !char.IsPunctuation(letters[index - 1]) && letters[index - 1] != '>' && letters[index - 1] != '<' && letters[index - 1] != ' ' && !(letters[index - 1] == '*');
			bool nextConnects = index >= letters.Length - 1 ? false : letters[index + 1] != ' ' && letters[index + 1] != '\r' && letters[index + 1] != 65152 && !char.IsNumber(letters[index + 1]) && !char.IsSymbol(letters[index + 1]) && !char.IsPunctuation(letters[index + 1]);
			if (nextConnects && previousConnects && currentConnects)
			{
				try
				{
					if (char.IsPunctuation(letters[index + 1]))
					{
						return false;
					}
					return true;
				}
				catch
				{
					return false;
				}
			}
			return false;
		}
		/// <summary>
		/// Defaults to true. When false, FixLine drops the marks that RemoveTashkeel took out
		/// instead of reinserting them.
		/// </summary>
		internal static bool ShowTashkeel = true;
		/// <summary>
		/// True when the letter starts a joined run. The previous character must break joining:
		/// index 0, space, '*', 'A', punctuation, '&lt;', '&gt;' or a listed code point. The letter
		/// must not be space or a listed code point, and a next character must exist that is not
		/// space, punctuation, a digit, a symbol, a cased Latin letter or 65152. The index == 0
		/// short-circuit keeps letters[index - 1] from being read at the start.
		/// </summary>
		internal static bool IsLeadingLetter(char[] letters, int index)
		{
			bool previousBreaks = index == 0 || letters[index - 1] == ' ' || letters[index - 1] == '*' || letters[index - 1] == 'A' || char.IsPunctuation(letters[index - 1]) || letters[index - 1] == '>' || letters[index - 1] == '<' || letters[index - 1] == 65165 || letters[index - 1] == 65193 || letters[index - 1] == 65195 || letters[index - 1] == 65197 || letters[index - 1] == 65199 || letters[index - 1] == 64394 || letters[index - 1] == 65261 || letters[index - 1] == 65153 || letters[index - 1] == 65155 || letters[index - 1] == 65159 || letters[index - 1] == 65157;
			bool currentConnects = letters[index] != ' ' && letters[index] != 65193 && letters[index] != 65195 && letters[index] != 65197 && letters[index] != 65199 && letters[index] != 64394 && letters[index] != 65165 && letters[index] != 65155 && letters[index] != 65159 && letters[index] != 65153 && letters[index] != 65157 && letters[index] != 65261 && !(letters[index] == 65152);
			bool nextConnects = index < letters.Length - 1 && letters[index + 1] != ' ' && !char.IsPunctuation(letters[index + 1]) && !char.IsNumber(letters[index + 1]) && !char.IsSymbol(letters[index + 1]) && !char.IsLower(letters[index + 1]) && !char.IsUpper(letters[index + 1]) && !(letters[index + 1] == 65152);
			if (previousBreaks && currentConnects && nextConnects)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Works on the mark-free string from RemoveTashkeel with two arrays of equal length:
		/// letters holds mapped characters for the context tests, and shaped holds the output,
		/// starting as an unmapped copy.
		/// </summary>
		internal static string FixLine(string str)
		{
			string log = string.Empty;
			List<TashkeelLocation> tashkeelLocations;
			string cleaned = RemoveTashkeel(str, out tashkeelLocations);
			char[] letters = cleaned.ToCharArray();
			char[] shaped = cleaned.ToCharArray();
			// Every character is mapped before any shaping, so the context tests see mapped
			// neighbours on both sides and not only on the left.
			for (int i = 0; i < letters.Length; i = i + 1)
			{
				letters[i] = (char)ArabicTable.ArabicMapper.Convert(letters[i]);
			}
			for (int i = 0; i < letters.Length; i = i + 1)
			{
				bool skipNext = false;
				if (letters[i] == 65245 && i < letters.Length - 1)
				{
					if (letters[i + 1] == 65159)
					{
						letters[i] = 'ﻷ';
						shaped[i + 1] = '\uFFFF';
						skipNext = true;
					}
					else if (letters[i + 1] == 65165)
					{
						letters[i] = 'ﻹ';
						shaped[i + 1] = '\uFFFF';
						skipNext = true;
					}
					else if (letters[i + 1] == 65155)
					{
						letters[i] = 'ﻵ';
						shaped[i + 1] = '\uFFFF';
						skipNext = true;
					}
					else if (letters[i + 1] == 65153)
					{
						letters[i] = 'ﻳ';
						shaped[i + 1] = '\uFFFF';
						skipNext = true;
					}
				}
				// Tests run in the order middle, finishing, leading, and the first match wins. The
				// form is the mapped value plus 3, 1 or 2, so a mapped value v in the middle of a
				// word becomes v + 3. A letter that matches none keeps its unmapped character from
				// cleaned.
				if (!IsIgnoredCharacter(letters[i]))
				{
					if (IsMiddleLetter(letters, i))
					{
						shaped[i] = (char)(letters[i] + '\u0003');
					}
					else if (IsFinishingLetter(letters, i))
					{
						shaped[i] = (char)(letters[i] + '\u0001');
					}
					else if (IsLeadingLetter(letters, i))
					{
						shaped[i] = (char)(letters[i] + '\u0002');
					}
				}
				log = log + System.Convert.ToString((int)letters[i], 16) + " ";
				// Together with the loop increment this moves past the folded character, and the
				// digit check below then reads that skipped index.
				if (skipNext)
				{
					i++;
				}
				if (UseHinduNumbers)
				{
					if (letters[i] == '0')
					{
						shaped[i] = '٠';
					}
					else if (letters[i] == '1')
					{
						shaped[i] = '١';
					}
					else if (letters[i] == '2')
					{
						shaped[i] = '٢';
					}
					else if (letters[i] == '3')
					{
						shaped[i] = '٣';
					}
					else if (letters[i] == '4')
					{
						shaped[i] = '٤';
					}
					else if (letters[i] == '5')
					{
						shaped[i] = '٥';
					}
					else if (letters[i] == '6')
					{
						shaped[i] = '٦';
					}
					else if (letters[i] == '7')
					{
						shaped[i] = '٧';
					}
					else if (letters[i] == '8')
					{
						shaped[i] = '٨';
					}
					else if (letters[i] == '9')
					{
						shaped[i] = '٩';
					}
				}
			}
			// Runs before the reversal so the marks are reversed along with their letters. The
			// returned array is longer by the number of marks.
			if (ShowTashkeel)
			{
				shaped = ReturnTashkeel(shaped, tashkeelLocations);
			}
			// Scans shaped from end to start, so the result comes out reversed. Left-to-right
			// characters collect in ltrBuffer and are emitted backwards when a right-to-left
			// character or the line's start is reached, so the two reversals cancel. Example: for
			// a, b, space, 1, 2 the buffer fills as 2, 1, space, b, a and is flushed as a, b,
			// space, 1, 2.
			List<char> result = new List<char>();
			List<char> ltrBuffer = new List<char>();
			for (int h = shaped.Length - 1; h >= 0; h--)
			{
				if (char.IsPunctuation(shaped[h]) && h > 0 && h < shaped.Length - 1)
				{
					if (char.IsPunctuation(shaped[h - 1]) || char.IsPunctuation(shaped[h + 1]))
					{
						if (shaped[h] == '(')
						{
							result.Add(')');
						}
						else if (shaped[h] == ')')
						{
							result.Add('(');
						}
						else if (shaped[h] == '<')
						{
							result.Add('>');
						}
						else if (shaped[h] == '>')
						{
							result.Add('<');
						}
						else if (shaped[h] == '[')
						{
							result.Add(']');
						}
						else if (shaped[h] == ']')
						{
							result.Add('[');
						}
						else if (shaped[h] != 65535)
						{
							result.Add(shaped[h]);
						}
						continue;
					}
				}
				// A space between two Latin letters or digits stays inside the surrounding
				// left-to-right run instead of splitting it.
				if (shaped[h] == ' ' && h > 0 && h < shaped.Length - 1)
				{
					if (char.IsLower(shaped[h - 1]) || char.IsUpper(shaped[h - 1]) || char.IsNumber(shaped[h - 1]))
					{
						if (char.IsLower(shaped[h + 1]) || char.IsUpper(shaped[h + 1]) || char.IsNumber(shaped[h + 1]))
						{
							ltrBuffer.Add(shaped[h]);
							continue;
						}
					}
				}
				// Digits, cased letters, symbols and remaining punctuation are buffered, with
				// parentheses and angle brackets mirrored.
				if (char.IsNumber(shaped[h]) || char.IsLower(shaped[h]) || char.IsUpper(shaped[h]) || char.IsSymbol(shaped[h]) || char.IsPunctuation(shaped[h]))
				{
					if (shaped[h] == '(')
					{
						ltrBuffer.Add(')');
					}
					else if (shaped[h] == ')')
					{
						ltrBuffer.Add('(');
					}
					else if (shaped[h] == '<')
					{
						ltrBuffer.Add('>');
					}
					else if (shaped[h] == '>')
					{
						ltrBuffer.Add('<');
					}
					else if (shaped[h] == '[')
					{
						result.Add(']');
					}
					else if (shaped[h] == ']')
					{
						result.Add('[');
					}
					else
					{
						ltrBuffer.Add(shaped[h]);
					}
				}
				else if (shaped[h] >= 55296 && shaped[h] <= 56319 || shaped[h] >= 56320 && shaped[h] <= 57343)
				{
					// UTF-16 surrogate halves are buffered too, so a pair keeps its high-then-low
					// order after the flush.
					ltrBuffer.Add(shaped[h]);
				}
				else
				{
					if (ltrBuffer.Count > 0)
					{
						for (int j = 0; j < ltrBuffer.Count; j++)
						{
							result.Add(ltrBuffer[ltrBuffer.Count - 1 - j]);
						}
						ltrBuffer.Clear();
					}
					if (shaped[h] != 65535)
					{
						result.Add(shaped[h]);
					}
				}
			}
			// Flushes a run that reaches the start of shaped, which is the end of the reversed
			// output.
			if (ltrBuffer.Count > 0)
			{
				for (int k = 0; k < ltrBuffer.Count; k++)
				{
					result.Add(ltrBuffer[ltrBuffer.Count - 1 - k]);
				}
				ltrBuffer.Clear();
			}
			shaped = new char[result.Count];
			for (int m = 0; m < shaped.Length; m++)
			{
				shaped[m] = result[m];
			}
			str = new string(shaped);
			return str;
		}
		/// <summary>
		/// True for characters that get no contextual form: punctuation, digits, cased Latin
		/// letters, symbols, '&lt;', '&gt;', 1563, and anything outside 65136 through 65279 that is
		/// also not one of the six other listed code points. FixLine calls it on already mapped
		/// characters.
		/// </summary>
		internal static bool IsIgnoredCharacter(char ch)
		{
			bool isPunctuation = char.IsPunctuation(ch);
			bool isNumber = char.IsNumber(ch);
			bool isLower = char.IsLower(ch);
			bool isUpper = char.IsUpper(ch);
			bool isSymbol = char.IsSymbol(ch);
			bool isPersianLetter = ch == 64342 || ch == 64378 || ch == 64394 || ch == 64402 || ch == 64398;
			bool isPresentationForm = ch <= 65279 && !(ch < 65136);
			bool isArabicLetter = isPresentationForm || isPersianLetter || ch == 64508;
			return isPunctuation || isNumber || isLower || isUpper || isSymbol || !isArabicLetter || ch == 'a' || ch == '>' || ch == '<' || ch == 1563;
		}
		/// <summary>
		/// Copies letters into an array longer by the number of marks. After each copied character,
		/// it inserts every mark whose recorded position equals the next output slot. Example:
		/// three letters and one mark at position 2 give L0, L1, mark, L2.
		/// </summary>
		internal static char[] ReturnTashkeel(char[] letters, List<TashkeelLocation> tashkeelLocations)
		{
			char[] result = new char[letters.Length + tashkeelLocations.Count];
			int position = 0;
			for (int i = 0; i < letters.Length; i = i + 1)
			{
				result[position] = letters[i];
				position = position + 1;
				foreach (TashkeelLocation location in tashkeelLocations)
				{
					if (location.position == position)
					{
						result[position] = location.tashkeel;
						position = position + 1;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Records each mark with its index in the input string, then removes all marks by
		/// splitting on them and joining the pieces. Because the indexes count earlier marks too,
		/// ReturnTashkeel can treat them as output slots.
		/// </summary>
		internal static string RemoveTashkeel(string str, out List<TashkeelLocation> tashkeelLocations)
		{
			tashkeelLocations = new List<TashkeelLocation>();
			char[] letters = str.ToCharArray();
			int count = 0;
			for (int i = 0; i < letters.Length; i = i + 1)
			{
				if (letters[i] == 1611)
				{
					tashkeelLocations.Add(new TashkeelLocation('ً', i));
					count += 1;
				}
				else if (letters[i] == 1612)
				{
					tashkeelLocations.Add(new TashkeelLocation('ٌ', i));
					count += 1;
				}
				else if (letters[i] == 1613)
				{
					tashkeelLocations.Add(new TashkeelLocation('ٍ', i));
					count += 1;
				}
				else if (letters[i] == 1614)
				{
					// If the last recorded mark is 1617, this mark merges into it. The entry's
					// character becomes the listed combined character and no entry is added, so
					// count stays equal to the list length.
					if (count > 0 && tashkeelLocations[count - 1].tashkeel == 1617)
					{
						tashkeelLocations[count - 1].tashkeel = 'ﱠ';
					}
					else
					{
						tashkeelLocations.Add(new TashkeelLocation('َ', i));
						count = count + 1;
					}
				}
				else if (letters[i] == 1615)
				{
					if (count > 0 && tashkeelLocations[count - 1].tashkeel == 1617)
					{
						tashkeelLocations[count - 1].tashkeel = 'ﱡ';
					}
					else
					{
						tashkeelLocations.Add(new TashkeelLocation('ُ', i));
						count = count + 1;
					}
				}
				else if (letters[i] == 1616)
				{
					if (count > 0 && tashkeelLocations[count - 1].tashkeel == 1617)
					{
						tashkeelLocations[count - 1].tashkeel = 'ﱢ';
					}
					else
					{
						tashkeelLocations.Add(new TashkeelLocation('ِ', i));
						count = count + 1;
					}
				}
				else if (letters[i] == 1617)
				{
					// The reverse order works the same way: 1617 after 1614, 1615 or 1616 turns
					// the previous entry into the matching combined character. Only the last entry
					// is checked, not whether it came from the adjacent character.
					if (count > 0)
					{
						if (tashkeelLocations[count - 1].tashkeel == 1614)
						{
							tashkeelLocations[count - 1].tashkeel = 'ﱠ';
							continue;
						}
						if (tashkeelLocations[count - 1].tashkeel == 1615)
						{
							tashkeelLocations[count - 1].tashkeel = 'ﱡ';
							continue;
						}
						if (tashkeelLocations[count - 1].tashkeel == 1616)
						{
							tashkeelLocations[count - 1].tashkeel = 'ﱢ';
							continue;
						}
					}
					tashkeelLocations.Add(new TashkeelLocation('ّ', i));
					count = count + 1;
				}
				else if (letters[i] == 1618)
				{
					tashkeelLocations.Add(new TashkeelLocation('ْ', i));
					count += 1;
				}
				else if (letters[i] == 1619)
				{
					tashkeelLocations.Add(new TashkeelLocation('ٓ', i));
					count = count + 1;
				}
			}
			// The split set also holds the three combined characters, so they are removed if they
			// already appear in the input.
			string[] parts = str.Split(new char[]
			{
				'ً',
				'ٌ',
				'ٍ',
				'َ',
				'ُ',
				'ِ',
				'ّ',
				'ْ',
				'ٓ',
				'ﱠ',
				'ﱡ',
				'ﱢ'
			});
			str = string.Empty;
			foreach (string part in parts)
			{
				str += part;
			}
			return str;
		}
		/// <summary>
		/// True when the previous character joins (not space, punctuation, '&lt;', '&gt;' or a
		/// listed code point) and the letter itself is not space or 65152. The next character is
		/// not checked. FixLine reaches this only after IsMiddleLetter returns false, which is how
		/// a letter before a break gets this form.
		/// </summary>
		internal static bool IsFinishingLetter(char[] letters, int index)
		{
			bool previousConnects = index == 0 ? false : letters[index - 1] != ' ' && letters[index - 1] != 65193 && letters[index - 1] != 65195 && letters[index - 1] != 65197 && letters[index - 1] != 65199 && letters[index - 1] != 64394 && letters[index - 1] != 65261 && letters[index - 1] != 65165 && letters[index - 1] != 65153 && letters[index - 1] != 65155 && letters[index - 1] != 65159 && letters[index - 1] != 65157 && letters[index - 1] != 65152 && !char.IsPunctuation(letters[index - 1]) && letters[index - 1] != '>' && !(letters[index - 1] == '<');
			bool currentConnects = letters[index] != ' ' && !(letters[index] == 65152);
			if (previousConnects && currentConnects)
			{
				return true;
			}
			return false;
		}
	}
}
