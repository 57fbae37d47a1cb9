/*
 * Gathers shared constants in one place: the game and register scene names, three RGB colors, and
 * the fade color, duration and delay.
 */
using UnityEngine;

public sealed class SharedData : MonoBehaviour {
    public const string SCENENAME_GAME = "isb_Game";
    public const string SCENENAME_REGISTER = "isb_Register";
    /// <summary>
    /// These colors are static rather than const because a Color struct cannot be const, so they
    /// stay writable at runtime.
    /// </summary>
    public static Color NAVY_BLUE = new Color(0.274f, 0.301f, 0.364f);
    public static Color ORANGE = new Color(0.894f, 0.529f, 0f);
    public static Color GREEN = new Color(0.4f, 0.7f, 0.1f);

    // FADE values
    public static Color FADE_COLOR = Color.black;
    public const float FADE_DURATION = 2f;
    public const float FADE_DELAY = 0.25f;
}
