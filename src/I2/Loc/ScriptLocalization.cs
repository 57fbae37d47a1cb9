/*
 * Passes a key and all options unchanged to LocalizationManager.GetTranslation; by default
 * fallback and parameter application are on and maxCharacters is 0.
 */
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        public static string Get(string key, bool useFallback = true, int maxCharacters = 0, bool applyParameters = true, bool allowlocalizedParameters = false, GameObject localParametersRoot = null, string overrideLanguage = null)
        {
            return LocalizationManager.GetTranslation(key, useFallback, maxCharacters, applyParameters, allowlocalizedParameters, localParametersRoot, overrideLanguage);
        }
    }
}
