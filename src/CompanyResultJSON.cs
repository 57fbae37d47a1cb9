/// <summary>
/// Per-company result: name, count of non-cheater members, and fans summed as ulong.
/// </summary>
public class CompanyResultJSON
{
	public string company_name { get; set; }

	public int non_cheater_members_count { get; set; }

	public ulong fans_sum { get; set; }
}
