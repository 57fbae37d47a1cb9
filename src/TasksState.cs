/// <summary>
/// The order is inferred: NotSelected is 0, the state of a new TasksData.
/// </summary>
public enum TasksState {NotSelected, Selected, WaitingForNewTask}
