/*
 * Builds the server addresses for each API call by joining one versioned base with fixed paths,
 * either once as static fields or on each call in methods. Many methods read the current player's
 * company or nick from Singleton<Player>.Instance on every call, so the address reflects whatever
 * value that instance holds at that moment and needs the instance to exist. Arguments are joined
 * into the path or query exactly as given.
 */
using System;
using UnityEngine;

public static class ApiUrls
{
	public const string _BASE_API_URL = "https://api-prod.game.example";

	public const string _STAGE_API_URL = "https://api-stage.game.example";

	private const string ApiVersion = "v1";

	/// <summary>
	/// Static initializers run in textual order, so this must stay above the fields that use it;
	/// moved below them, register would be built from null and become just "/register".
	/// </summary>
	private static readonly string versionedBaseUrl = _BASE_API_URL + "/" + ApiVersion;

	public static readonly string register = versionedBaseUrl + "/register";

	public static readonly string companies = versionedBaseUrl + "/companies";

	public static readonly string countries = versionedBaseUrl + "/countries";

	public static readonly string registerCompany = versionedBaseUrl + "/companies";

	public static readonly string time = versionedBaseUrl + "/time";

	public static string GetCompanyMembers() => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "/members";

	public static string GetOrAddCompanyUpgrade() => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "/upgrades";

	public static string UpdateCompanyUpgrade(string upgradeId) => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "/upgrades/" + upgradeId;

	public static string GetOrAddCompanyChatMessage() => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "/messages";

	public static string GetNumberOfChatMessages() => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "/messages/count";

	/// <summary>
	/// Unlike the company-scoped methods, this puts the given captain nick in the path, not the
	/// stored company.
	/// </summary>
	public static string GetOrModifyCompany(string captainNick) => versionedBaseUrl + "/companies/" + captainNick;

	/// <summary>
	/// The stored company goes in the path and the captain nick in the nick query parameter.
	/// </summary>
	public static string DissolveCompany(string captainNick) => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "?nick=" + captainNick;

	public static string GetOrSetCompanyPasswordHash(string captainNick) => versionedBaseUrl + "/companies/" + captainNick + "/password";

	public static string GetOrSetPlayerData(string nick) => versionedBaseUrl + "/players/" + nick;

	public static string GetRefund() => versionedBaseUrl + "/players/" + Singleton<Player>.Instance.nick + "/admin_overrides";

	/// <summary>
	/// Segments go country first, then ranking type: country "PL" and type "fans" give
	/// ".../player_ranking/PL/fans".
	/// </summary>
	public static string GetPlayerRanking(string country, string rankingType) => versionedBaseUrl + "/player_ranking/" + country + "/" + rankingType;

	public static string GetCompanyRanking(string rankingType) => versionedBaseUrl + "/companies/ranking/" + rankingType;

	public static string GetFansBattleResults() => versionedBaseUrl + "/countries/war_of_fans";

	/// <summary>
	/// bool.ToString gives "True" or "False", which is lowercased here, so yesterday = true yields
	/// ".../mini_game?yesterday=true".
	/// </summary>
	public static string GetMiniGameResults(string code, bool yesterday) => versionedBaseUrl + "/companies/" + code + "/mini_game?yesterday=" + yesterday.ToString().ToLower();

	public static string SetMiniGameResults(string code) => versionedBaseUrl + "/companies/" + code + "/mini_game";

	public static string GetOrAddBankruptPlayer() => versionedBaseUrl + "/players/bankrupts/" + Singleton<Player>.Instance.company;

	public static string JoinCompany(string captain) => versionedBaseUrl + "/companies/" + captain + "/join";

	public static string LeaveCompany() => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "/leave";

	public static string KickPlayerOutOfCompany() => versionedBaseUrl + "/companies/" + Singleton<Player>.Instance.company + "/kick";

	/// <summary>
	/// Voting addresses sit under /voting rather than /companies, but are still keyed by the stored
	/// company.
	/// </summary>
	public static string GetAddOrDeleteVote() => versionedBaseUrl + "/voting/" + Singleton<Player>.Instance.company + "/votes";

	public static string GetVotingResults() => versionedBaseUrl + "/voting/" + Singleton<Player>.Instance.company + "/results";

	public static string AddErrorReport() => versionedBaseUrl + "/debug/error_reports";

	/// <summary>
	/// The error-report address with the report's fields in the query string.
	/// </summary>
	public static string GetAddError(QueryStringParameters parameters) => AddErrorReport() + "?" + parameters.ToString();
}
