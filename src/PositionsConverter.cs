using UnityEngine;

/// <summary>
/// Screen positions for the currency animations, which start on the overlay canvas at the pointer
/// or over a world object.
/// </summary>
public static class PositionsConverter
{
	public static Vector3 GetMousePosition()
	{
		return Input.mousePosition;
	}

	public static Vector3 ConvertCurrentWorldPositionToScreenPosition(Vector3 worldPosition)
	{
		return Camera.main.WorldToScreenPoint(worldPosition);
	}
}
