/// <summary>
/// Pairs a country code with its total fans and rank, and the accessors pass values straight to
/// private fields without validation.
/// </summary>
public class FansBattleJSON
{
    public string country_code { get; set; }

    public ulong total_fans
    {
        get
        {
            return this.totalFans;
        }
        set
        {
            this.totalFans = value;
        }
    }
    public int rank
    {
        get
        {
            return this.countryRank;
        }
        set
        {
            this.countryRank = value;
        }
    }
    private int countryRank;
    private ulong totalFans;
}
