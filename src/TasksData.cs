using System;
using System.Collections.Generic;

/// <summary>
/// The saved state of Tasks. tasksToSelectFrom stays null until tasks are first offered.
/// </summary>
public class TasksData
{
	public TasksState state;
	public DateTime timeWhenNewTasksWillBeAvailable;
	public DateTime timeWhenTasksWereCreated;
	public List<Task> tasksToSelectFrom;
	public Task selectedTask;

	/// <summary>
	/// Progress of the selected task, one counter per task type.
	/// </summary>
	public int numberOfCarsBuilt;
	public int numberOfWorkersToTrain;
	public int numberOfBuildingsToUpgrade;
	public int numberOfTaps;
}
