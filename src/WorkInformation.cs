/// <summary>
/// Where a worker works. A struct, so a new Worker's field can be written to at once.
/// </summary>
public struct WorkInformation
{
	public string standName;
}
