/// <summary>
/// Stores a company's name, member count, fan total and rank as settable properties, and three of
/// them read and write private fields with no checks.
/// </summary>
public class CurrentCompanyResultJSON
{
    public string company_name { get; set; }

    private int nonCheaterMembersCount;
    public int non_cheater_members_count
    {
        get
        {
            return this.nonCheaterMembersCount;
        }
        set
        {
            this.nonCheaterMembersCount = value;
        }
    }
    /// <summary>
    /// Unsigned 64-bit, so a negative total cannot be stored and large sums have room.
    /// </summary>
    public ulong fans_sum
    {
        get
        {
            return this.fansSum;
        }
        set
        {
            this.fansSum = value;
        }
    }
    public int rank
    {
        get
        {
            return this.companyRank;
        }
        set
        {
            this.companyRank = value;
        }
    }
    private ulong fansSum;
    private int companyRank;
}
