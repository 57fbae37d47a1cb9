/*
 * Unity calls Start once, enabling culture-info changing in LocalizationManager.
 */
using UnityEngine;

namespace I2.Loc
{
	public class AutoChangeCultureInfo : MonoBehaviour
{
	public void Start ()
	{
		LocalizationManager.EnableChangingCultureInfo(true);
		}
}
}
