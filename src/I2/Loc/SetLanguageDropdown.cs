/*
 * Fills the sibling Dropdown with the localization languages on enable, selects the current one,
 * and sets the current language from the picked option's text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage Dropdown")]
	public class SetLanguageDropdown : MonoBehaviour {

		void OnEnable ()
		{
			var UIDropdonw = GetComponent<Dropdown> ();
			if (UIDropdonw == null)
				return;

			string CurrentLanguage = LocalizationManager.CurrentLanguage;

			if (LocalizationManager.Sources.Count == 0)
				LocalizationManager.UpdateSources();
			
			List<string> Languages = LocalizationManager.GetAllLanguages(true);

			UIDropdonw.ClearOptions();
			UIDropdonw.AddOptions( Languages );

			// IndexOf gives -1 when the current language is not in the list.
			UIDropdonw.value = Languages.IndexOf( CurrentLanguage );
			// Removing first keeps repeated enables from registering the handler twice.
			UIDropdonw.onValueChanged.RemoveListener( OnValueChanged );
			UIDropdonw.onValueChanged.AddListener( OnValueChanged );
		}

		void OnValueChanged( int index )
		{
			var UIDropdonw = GetComponent<Dropdown> ();

			// A negative index falls back to the first option.
			if (index < 0) {
				index = 0;
				UIDropdonw.value = index;
			}

			LocalizationManager.CurrentLanguage = UIDropdonw.options [index].text;					
		}
	}
}
