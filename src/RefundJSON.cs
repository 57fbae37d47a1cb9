/// <summary>
/// Plain public-field record of a nick, company name, money, crystals, fans, progress levels and a
/// creation-time string.
/// </summary>
public class RefundJSON
{
	public string nick;
	public string company_name;
	public long money;
	public long crystals;
	public long fans;
	public int prestige_level;
	public int highest_car_researched;
	public int highest_building_lvl;
	public string created_at;
}
