using System;
using System.Collections.Generic;

/// <summary>
/// Everything SaveGame holds, keyed by save key name. Written whole with a BinaryFormatter for the
/// cloud save and the legacy single-key save.
/// </summary>
[Serializable]
public class SaveGameData
{
	public Dictionary<string, object> dictionary = new Dictionary<string, object>();
}
