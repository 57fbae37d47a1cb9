/*
 * Checks a name against two regexes: the overall shape must match, and no run of two or more
 * spaces may appear.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class RegexConstantsAndFunction
{
	public const int MIN_LENGTH = 3;
	public const int MAX_LENGTH = 16;

	/// <summary>
	/// Needs at least three characters, first alphanumeric, last never a space; "ab c" passes.
	/// </summary>
	private const string REGEX_NAME					=	"^[0-9a-zA-Z][0-9a-zA-Z-_ ]+[0-9a-zA-Z-_]$";
	private const string REGEX_WHITESPACE_2x		=	" {2,}";

	public static bool NameIsCorrect(string name)
	{
		Regex regex_validName		=	new Regex(REGEX_NAME);
		Regex regex_twoWhitespaces	=	new Regex(REGEX_WHITESPACE_2x);

		return (regex_validName.IsMatch(name) && !regex_twoWhitespaces.IsMatch(name));
	}
}
