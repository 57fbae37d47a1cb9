/*
 * Fills the four top-bar labels from the Player singleton, each prefixed by a sprite or translated
 * label; UpdateTopBar refreshes all four and runs once at Start, so later value changes need
 * explicit update calls.
 */
using I2.Loc;
using TMPro;

public class TopBar : Singleton<TopBar>
{
	public void UpdateMoney()
	{
		// The minus sign is added only when hasNegativeAmountOfMoney is set.
		this.money.text = Sprites.moneySprite + " " + ((!Singleton<Player>.Instance.hasNegativeAmountOfMoney) ? string.Empty : "-") + DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.money);
	}

	public void UpdateFans()
	{
		this.fans.text = Sprites.fansSprite + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.fans);
	}

	public void UpdateCrystals()
	{
		this.crystals.text = Sprites.crystalsSprite + " " + DisplayedAmount.GetDisplayedAmount(Singleton<Player>.Instance.crystals);
	}

	public void UpdatePrestige()
	{
		// Prestige uses plain ToString rather than DisplayedAmount.
		this.prestige.text = LocalizationManager.GetTextTranslation("Prestiż") + ": " + Singleton<Player>.Instance.GetPrestige().ToString();
	}

	public void UpdateTopBar()
	{
		this.UpdateMoney();
		this.UpdateCrystals();
		this.UpdateFans();
		this.UpdatePrestige();
	}

	private void Start()
	{
		this.UpdateTopBar();
	}

	public TMPro.TextMeshProUGUI money;

	public TMPro.TextMeshProUGUI crystals;

	public TMPro.TextMeshProUGUI fans;

	public TMPro.TextMeshProUGUI prestige;
}
