// Stands in for the I2 Localization plug-in (an Asset Store package; not in the tree, on no
// registry): LocalizationManager and the Localize component as the game and the in-tree I2 pieces
// call them. No language source is shipped, so there are no languages and a term comes back as
// itself; CurrentLanguage keeps what was set in PlayerPrefs, so it stands over a restart.
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>A source of terms and their translations. None is shipped with the game's code.</summary>
    public class LanguageSourceData
    {
        public List<string> Languages = new List<string>();
    }

    public static class LocalizationManager
    {
        private const string LanguageKey = "I2 Language";
        private static bool changingCultureInfo;

        /// <summary>The loaded language sources: none, as no source is shipped.</summary>
        public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();

        /// <summary>The language the game asked for, kept in PlayerPrefs (written at the next save of
        /// the prefs) and given back on the next start.</summary>
        public static string CurrentLanguage
        {
            get { return PlayerPrefs.GetString(LanguageKey, string.Empty); }
            set
            {
                PlayerPrefs.SetString(LanguageKey, value ?? string.Empty);
                if (changingCultureInfo)
                    SetCurrentCulture();
            }
        }

        /// <summary>Looks for language sources; there are none to find.</summary>
        public static void UpdateSources()
        {
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            List<string> languages = new List<string>();
            foreach (LanguageSourceData source in Sources)
                foreach (string language in source.Languages)
                    if (!languages.Contains(language))
                        languages.Add(language);
            return languages;
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion = true, bool Initialize = true, bool SkipDisabled = true)
        {
            return GetAllLanguages(SkipDisabled).Contains(Language);
        }

        /// <summary>When on, setting CurrentLanguage also sets the thread's culture to that language.</summary>
        public static void EnableChangingCultureInfo(bool bEnable)
        {
            changingCultureInfo = bEnable;
            if (bEnable)
                SetCurrentCulture();
        }

        private static void SetCurrentCulture()
        {
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                if (culture.EnglishName == CurrentLanguage)
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                    return;
                }
            }
        }

        /// <summary>The translation of a term into the current language: with no source, the term itself.</summary>
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return Term;
        }

        public static string GetTextTranslation(string Term)
        {
            return GetTranslation(Term);
        }

        public static string GetTermTranslation(string Term)
        {
            return GetTranslation(Term);
        }

        public static string GetTerm(string Term)
        {
            return Term;
        }
    }

    /// <summary>Gives the text of its object (a Text or a TextMesh Pro text) the translation of its term.</summary>
    public class Localize : MonoBehaviour
    {
        private string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set
            {
                mTerm = value;
                OnLocalize(true);
            }
        }

        public void OnLocalize(bool Force = false)
        {
            if (string.IsNullOrEmpty(mTerm))
                return;
            string translation = LocalizationManager.GetTranslation(mTerm);
            UnityEngine.UI.Text[] texts = GetComponents<UnityEngine.UI.Text>();
            TMPro.TMP_Text[] tmpTexts = GetComponents<TMPro.TMP_Text>();
            foreach (UnityEngine.UI.Text text in texts)
                text.text = translation;
            foreach (TMPro.TMP_Text tmpText in tmpTexts)
                tmpText.text = translation;
            if (texts.Length == 0 && tmpTexts.Length == 0)
            {
                // The object has no label yet: in a stand-in prefab this gives it the TextMesh Pro
                // label a localized text has; elsewhere there is none and nothing is written.
                TMPro.TextMeshProUGUI label = GetComponent<TMPro.TextMeshProUGUI>();
                if (label != null)
                    label.text = translation;
            }
        }
    }

    /// <summary>Gives the value of a parameter that a translation names.</summary>
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    /// <summary>An Arabic diacritic (tashkeel) taken out of a line and where it stood.</summary>
    internal class TashkeelLocation
    {
        public char tashkeel;
        public int position;

        public TashkeelLocation(char tashkeel, int position)
        {
            this.tashkeel = tashkeel;
            this.position = position;
        }
    }
}
