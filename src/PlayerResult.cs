/*
 * Plain data holders for player records and rankings; a ranking pairs a ladder of entries with the
 * current player's own entry, which alone adds a numeric rank.
 */
using System.Collections.Generic;

public class PlayerJSON
{
	public string nick;

	public string country_code;

	public string company_name;

	/// <summary>
	/// Rank is text here, while the current player's ranking entry holds it as an int.
	/// </summary>
	public string rank;

	public int money;

	public int money_earned;

	public int fans;

	public int prestige;

	public int crystals;

	public bool is_cheater;
}
public class PlayerResultJSON
{
	public string nick;

	public string country_code;

	public ulong money_earned;

	public ulong fans;
}
public class CurrentPlayerResultJSON
{
	public string nick;

	public string country_code;

	public ulong money_earned;

	public ulong fans;

	public int rank;
}
public class PlayerRankingJSON
{
	public List<PlayerResultJSON> ladder;

	public CurrentPlayerResultJSON current_player;
}
