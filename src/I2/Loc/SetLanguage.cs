/*
 * Switches the localization's current language to the configured name, with OnClick forwarding to
 * ApplyLanguage.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage Button")]
	public class SetLanguage : MonoBehaviour
	{
		public string _Language;

        public void ApplyLanguage()
        {
            // A name that HasLanguage rejects leaves the current language unchanged.
            if (LocalizationManager.HasLanguage(_Language, true, true, true))
            {
                LocalizationManager.CurrentLanguage = _Language;
            }
        }

        private void OnClick()
		{
			ApplyLanguage();
		}
    }
}
