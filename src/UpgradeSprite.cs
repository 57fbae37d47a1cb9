using System;
using UnityEngine;

/// <summary>
/// The icon of a quick upgrade, set in the inspector.
/// </summary>
[Serializable]
public class UpgradeSprite
{
	public QuickUpgradeType upgrade;
	public Sprite sprite;
}
