/// <summary>
/// Saved as an int in SubassemblyData. The order is inferred: a new subassembly (0) is moving.
/// </summary>
public enum SubassemblyState {Moving, Upgrading}
