/*
 * Declares Map as a Singleton subclass with no members of its own.
 */
using UnityEngine;

using DG.Tweening;

public class Map : Singleton<Map>
{
	#region CORE
	#endregion
}
