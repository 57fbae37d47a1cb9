/// <summary>
/// Saved as ints (TutorialData.shownTutorials) and cast from ints by ImportData, so the order
/// matters. The order is inferred: 0 to 14 follow Tutorial's list, which ImportData reads from the
/// legacy keys "Samouczek 0" to "Samouczek 14"; ImportData casts 15 to 18 from "OpisZakladki 0"
/// to "OpisZakladki 3", steps no other code names, so their names here are placeholders; Bonuses,
/// last in Tutorial's list and read on its own from "OpisZakladki 5", comes after them.
/// </summary>
public enum TutorialStep
{
	EnteringNick,
	BuildButton,
	BuildingOfStand1,
	RawMaterialAtStand,
	StandFinishedProduction,
	BuildingOfStand2,
	UpgradeButton,
	SelectingWorker,
	RepairOfStand,
	WholeProductionLineWasBuilt,
	CarWasProduced,
	CarParked,
	RawMaterials,
	TrainingOfWorker,
	Production,
	TabDescription0,
	TabDescription1,
	TabDescription2,
	TabDescription3,
	Bonuses
}
