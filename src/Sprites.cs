/*
 * Holds TextMeshPro rich-text tags that show a named sprite from the sprite asset wherever the tag
 * appears in text.
 */
using TMPro;
using UnityEngine;

public class Sprites
{
    public static string moneySprite = "<sprite name=\"Money\">";
    public static string fansSprite = "<sprite name=\"Fans\">";
    public static string crystalsSprite = "<sprite name=\"Currency\">";
    public static string advertisementSprite = "<sprite name=\"Advertisement\">";
}
