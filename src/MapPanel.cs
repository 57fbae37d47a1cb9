/*
 * Declares MapPanel as a Singleton subclass with no members of its own.
 */
using UnityEngine;

public class MapPanel : Singleton<MapPanel> {
	#region CORE
	#endregion
}
