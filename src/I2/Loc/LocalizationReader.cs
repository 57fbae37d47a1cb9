/*
 * Parses localization source text into terms and table rows. ReadTextAsset decodes a UTF-8 asset,
 * unifies line breaks and passes each line to TextAsset_ReadLine, which splits off a trailing
 * comment, an optional [type] prefix and the key=value pair, then folds the key with
 * ValidateFullTerm. ReadCSV walks delimited text row by row through ParseCSVline, which hands each
 * finished cell to AddCSVtoken for unquoting. ReadI2CSV splits on fixed markers without quoting,
 * and EncodeString and DecodeString map line breaks to and from the <\n> marker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using UnityEngine;

namespace I2.Loc
{
	public class LocalizationReader
	{
/// <summary>
/// Cuts line[start..pos), moves start past the delimiter at pos, turns doubled quotes into single
/// ones, then strips one enclosing pair, so the cell "x,y" becomes x,y.
/// </summary>
static void AddCSVtoken(ref List<string> values, ref string line, int pos, ref int start)
{
    string token = line.Substring(start, pos - start);
    start = pos + 1;
token = token.Replace("\"\"","\"");
    if (token.Length > 1 && token[0]=='"' && token[token.Length-1]=='"')
        token = token.Substring (1, token.Length - 2);
    values.Add (token);
}

        /////////////////////////////////////////////////////////////
        //---------------------------------------------------- vvv LOCAL READER vvv ----------------------------------------------------

        //  ################## TEXT ASSET ####################
        public static Dictionary<string, string> ReadTextAsset(TextAsset asset)
        {
            string text = Encoding.UTF8.GetString(asset.bytes, 0, asset.bytes.Length);

            text = text.Replace("\r\n", "\n");
            text = text.Replace("\r", "\n");

            StringReader reader = new StringReader(text);
            string line;

            // Ordinal comparison keeps keys case-sensitive; a later line with the same key
            // overwrites the earlier value.
            Dictionary<string, string> keys = new Dictionary<string, string>( StringComparer.Ordinal );
            string key, value, comment, tags, type;

            while ((line = reader.ReadLine()) != null)
            {
                // Arguments bind by position: the locals named comment and tags receive the
                // category and comment outputs, and all three are discarded; lines without = are
                // skipped.
                if (!TextAsset_ReadLine(line, out key, out value, out comment, out tags, out type))
                    continue;

                if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
                    keys[key] = value;
            }
            return keys;
        }
public static string EncodeString(string text)
{
    if (string.IsNullOrEmpty(text))
        return string.Empty;

    // CRLF is replaced first so it yields one <\n> marker rather than two.
    return text.Replace ("\r\n", "<\\n>")
               .Replace ("\r", "<\\n>")
               .Replace ("\n", "<\\n>");
}
        public static bool TextAsset_ReadLine ( string line, out string key, out string val, out string category, out string comment, out string type )
        {
            key      = string.Empty;
            category = string.Empty;
            comment  = string.Empty;
            type     = string.Empty;
            val      = string.Empty;

            // The last // on the line starts the comment, which is trimmed and decoded; only the
            // text before it is parsed as key=value.
            int pos = line.LastIndexOf("//");
            if (pos >= 0)
            {
                comment = line.Substring(pos + 2).Trim();
                comment = DecodeString (comment);
                line = line.Substring(0, pos);
            }

            // The first = separates key from value, so values may themselves contain =.
            pos = line.IndexOf("=");
            if (pos < 0) return false;

            key = line.Substring(0, pos).Trim();
            val = line.Substring(pos + 1).Trim();
            // Raw newlines become the two characters \n before decoding, so only <\n> markers turn
            // into real CRLF breaks.
            val = val.Replace  ("\r\n","\n").Replace ("\n", "\\n");
            val = DecodeString (val);

			// A prefix such as [Text]Menu/Play sets type to Text and key to Menu/Play; without a
			// closing ] the key stays unchanged.
			if (key.Length > 2 && key[0]=='[')
            {
				int iend = key.IndexOf (']');
				if (iend >= 0)
				{
					type = key.Substring (1, iend - 1);
					key = key.Substring (iend + 1);
				}
			}
            ValidateFullTerm(ref key);

            return true;
		}

		public static List<string[]> ReadCSV( string CSVtext, char Delimiter = ',')
		{
			var start = 0;
			var output= new List<string[]>();
            // Each call consumes one row and advances start past its newline.
            while (start < CSVtext.Length)
			{
				var tokens = ParseCSVline( CSVtext, ref start, Delimiter);
				if (tokens == null) break;
				output.Add (tokens);
			}
            return output;
        }

		// -------------------------------------------------------------------------------------------------------------------
		public static void ValidateFullTerm (ref string Key)
		{
			// Backslashes count as separators; every slash after the first is then removed, so
			// UI\Menu/Play becomes UI/MenuPlay.
			Key = Key.Replace('\\', '/');

			int iStart = Key.IndexOf ('/');
			if (iStart < 0) return;

			int i;
			while ((i = Key.LastIndexOf('/')) != iStart)
				Key = Key.Remove(i, 1);
		}
        private static string[] ParseCSVline(string text, ref int start, char delimiter)
        {
            var tokens = new List<string>();
            var len = text.Length;
            int tokStart = start;
            bool endQuote = false;

            // endQuote is true inside a quoted section, where delimiters and newlines stay part of
            // the cell.
            while (start < len)
            {
                char ch = text[start];

                if (endQuote)
                {
                    // A quote not followed by another closes the section; a doubled quote is an
                    // escaped quote and is skipped; a tripled quote is an escaped quote plus the
                    // closing one.
                    if (ch == '\"')
                        if (start + 1 >= len || text[start + 1] != '\"')
                            endQuote = false;
                        else
                            if (start + 2 < len && text[start + 2] == '\"')
                            {
                                endQuote = false;
                                start = start + 2;
                            }
                            else
                                start += 1;

                }
                else
                {
                    // For a,"b,c" followed by a newline, the comma gives a, the quoted comma is
                    // ignored, and the newline gives "b,c", unquoted to b,c.
                    if (ch == '\n' || ch == delimiter)
                    {
                        AddCSVtoken(ref tokens, ref text, start, ref tokStart);
                        // Adding one and breaking skips the shared start++ below, leaving start
                        // and tokStart both at the next row.
                        if (ch == '\n') { start += 1; break; }
                    }
                    else
                        if (ch == '\"') endQuote = true;
                }
                start++;
            }
            // Adds the last cell when the text ends without a newline; a delimiter at the very end
            // adds no empty cell.
            if (start > tokStart)
				AddCSVtoken(ref tokens, ref text, start, ref tokStart);

            return tokens.ToArray();
        }
        // -------------------------------------------------------------------------------------------------------------------
        public static string ReadCSVfile(string path, Encoding encoding)
		{
                var fileText = string.Empty;
                using (StreamReader sr = new StreamReader(path, encoding))
                {
                    fileText = sr.ReadToEnd();
                }
                // CRLF and lone CR become \n, the only row break ParseCSVline recognizes.
                fileText = fileText.Replace ("\r\n", "\n");
                fileText = fileText.Replace ("\r", "\n");
                return fileText;
        }
public static string DecodeString(string text)
{
    if (string.IsNullOrEmpty(text))
        return string.Empty;

    // Every marker becomes CRLF, so encoding then decoding turns a lone \n into CRLF.
    return text.Replace("<\\n>","\r\n");
}
public static List<string[]> ReadI2CSV(string CSVtext)
{
     string[] separators = { "[ln]" };
     string[] separators2 = { "[*]" };

     List<string[]> results = new List<string[]>();

     // StringSplitOptions.None keeps empty pieces, so a trailing [ln] adds a row holding one empty
     // string.
     foreach( var line in CSVtext.Split(separators, StringSplitOptions.None) )
     {
          var tokens = line.Split(separators2, StringSplitOptions.None);
          results.Add(tokens);
     }
     return results;
}
}

}
