/*
 * Keeps named string parameters on a game object as a serialized list of name/value pairs; setting
 * a value can trigger a Localize component on the same object to refresh.
 */
using UnityEngine;
using System.Collections.Generic;



namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
	{
		public void SetParameterValue(string parameterName, string parameterValue, bool localize = true)
	{
		bool found = false;
		for (int i = 0; i < _Params.Count; i++)
		{
			if (_Params[i].Name == parameterName)
			{
				// ParamValue is a struct, so the indexer returns a copy; assigning it back at
				// index i is what stores the new value.
				ParamValue paramValue = _Params[i];
				paramValue.Value = parameterValue;
				_Params[i] = paramValue;
				found = true;
				break;
			}
		}
		// Only the first entry with a matching name is updated, so an unmatched name is appended.
		if (!found)
		{
			_Params.Add(new ParamValue
			{
				Name = parameterName,
				Value = parameterValue
			});
		}
		if (localize)
		{
			OnLocalize();
		}
	}
		[SerializeField]
		public List<ParamValue> _Params= new List<ParamValue>();
		public void OnLocalize()
	{
		Localize localizeComponent = GetComponent<Localize>();
		// Without a Localize component, nothing refreshes.
		if (localizeComponent != null)
		{
			localizeComponent.OnLocalize(true);
		}
	}
		public string GetParameterValue(string parameterName)
	{
		if (_Params != null)
		{
			for (int i = 0; i < _Params.Count; i++)
			{
				if (_Params[i].Name == parameterName)
				{
					return _Params[i].Value;
				}
			}
		}
		// Also returned when the list is null.
		return null;
	}
		[System.Serializable]
		public struct ParamValue
		{
			public string Name;

			public string Value;
		}
	}

    }
