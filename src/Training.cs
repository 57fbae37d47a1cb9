using System;

/// <summary>
/// A worker's trainings. A struct, so a new Worker's field can be written to at once.
/// </summary>
public struct Training
{
	public int amountOfTrainingCompleted;
	public DateTime startDate;
	public DateTime endDate;
	public TrainingEffects trainingEffects;
}

/// <summary>
/// What the next training will raise.
/// </summary>
public struct TrainingEffects
{
	public bool willAccuracyIncrease;
	public bool willSpeedIncrease;
	public bool willStrengthIncrease;
	public bool willWagesIncrease;
}
