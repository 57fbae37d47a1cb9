/*
 * Keeps the player's audio and language settings for the game. On Start it caps the frame rate,
 * reads the settings data from the player, and matches the selected language to the localization
 * manager's current language, falling back to English. The toggle methods flip one audio flag,
 * start or stop the matching audio, then save the data through the player.
 */
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class Settings : Singleton<Settings> {
    [HideInInspector]
    public readonly System.Collections.Generic.Dictionary<SystemLanguage, Language> languages = new System.Collections.Generic.Dictionary<SystemLanguage, Language>() {
        { SystemLanguage.Polish, new Language("PL", "Język polski") },
        { SystemLanguage.English, new Language("GB", "English language") }
    };
    private readonly SystemLanguage DefaultLanguage = SystemLanguage.English;

    [HideInInspector]
    public SettingsData data;

    [HideInInspector]
    public SystemLanguage selectedLanguage;


    private void Start() {
        Application.targetFrameRate = 60;

        data = Singleton<Player>.Instance.settingsData;

        // Matches by enum name: SystemLanguage.Polish.ToString() gives "Polish". Only Polish and
        // English keys exist, so any other current language falls through to English.
        if (languages.Any(x => x.Key.ToString() == I2.Loc.LocalizationManager.CurrentLanguage))
            selectedLanguage = languages.First(x => x.Key.ToString() == I2.Loc.LocalizationManager.CurrentLanguage).Key;
        else {
            selectedLanguage = DefaultLanguage;
            I2.Loc.LocalizationManager.CurrentLanguage = DefaultLanguage.ToString();
        }
    }

    public void SetSelectedLanguage(SystemLanguage systemLanguage) {
        I2.Loc.LocalizationManager.CurrentLanguage = systemLanguage.ToString();
        selectedLanguage = systemLanguage;

        Singleton<TopBar>.Instance.UpdatePrestige();
    }

    public bool IsSelectedLanguagePolish() {
        // Reads the localization manager rather than selectedLanguage, so a change made outside
        // this class is reflected.
        return I2.Loc.LocalizationManager.CurrentLanguage == "Polish";
    }

    public void ToggleSound() {
        // Needs Start to have assigned data first.
        data.isSoundOn = !data.isSoundOn;

        if (!data.isSoundOn) Singleton<Sounds>.Instance.StopSounds();

        Singleton<Player>.Instance.SaveSettings(data);
    }

    public void ToggleMusic() {
        data.isMusicOn = !data.isMusicOn;

        if (data.isMusicOn) Singleton<Sounds>.Instance.PlayMusic();
        else Singleton<Sounds>.Instance.StopMusic();

        Singleton<Player>.Instance.SaveSettings(data);
    }
}
