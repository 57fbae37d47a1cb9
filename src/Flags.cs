using UnityEngine;

/// <summary>
/// Flagi krajow, wczytywane z Resources
/// </summary>
public class Flags : Singleton<Flags>
{
    /// <summary>
    /// Gives null when there is no flag for the country code.
    /// </summary>
    public Sprite GetCountryFlag(string countryCode)
    {
        return Resources.Load<Sprite>("Sprites/Flags/" + countryCode);
    }
}
