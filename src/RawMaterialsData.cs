/// <summary>
/// How many raw material boxes the player has bought; One is 0, the state of a new game.
/// </summary>
public class RawMaterialsData
{
	public RawMaterialBoxes rawMaterialBoxes;
}
