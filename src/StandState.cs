/// <summary>
/// Saved as an int in StandData. The order is inferred: Hidden is 0, so a new StandData is hidden,
/// and ImportData counts the first three (Hidden, Available, Building) as not built.
/// </summary>
public enum StandState
{
	Hidden,
	Available,
	Building,
	Upgrading,
	Ready,
	NoMaterials,
	Production,
	Broken
}
