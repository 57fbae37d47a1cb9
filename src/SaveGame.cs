using System;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;
using UnityEngine.SceneManagement;

using Newtonsoft.Json;
using Fabric.Crashlytics;

#if UNITY_PURCHASING
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
#endif

public class SaveGame : Singleton<SaveGame>
{
	public const string ON_NICK_WAS_SAVED = "Nick was saved";
	const string TRYING_TO_ACCESS_SAVE_GAME_VALUE_BEFORE_SAVE_GAME_IS_LOADED = "Trying to access save game value before save game is loaded.";
	const string ERROR_DESERIALIZING_SAVED_GAME = "Error deserializing saved game.";
	const string THE_VALUE_TYPE_YOURE_TRYING_TO_GET = "The value type you're trying to get ({0}) differs from the one stored in the SaveGame ({1}).";
	const string SAVE_GAME = "savegame";

	/// <summary>
	/// Save keys needed as constants (the same values as SaveKeyName's fields).
	/// </summary>
	public static class DataStructVariableName
	{
		public const string authToken = "authToken";
	}

	const float MIN_WAITING_TIME = 0.5f;
	const int COMMIT_TIME_INTERVAL = 5;

	bool saveGameIsLoaded;
	bool isCommitting;
	IEnumerator coroutine;
	TimeSpan timePlayedAtStart;
	DateTime timeAtStart;
	DateTime commitTime;

	SaveGameData gameData = new SaveGameData ();
	readonly BinaryFormatter binaryFormatter = new BinaryFormatter { SurrogateSelector = GetSurrogateSelector() };

	public static bool canSaveSavedAt;

	protected SaveGame() { }
	
	public void Remove(string name)
	{
		gameData.dictionary.Remove (name);
		PlayerPrefs.DeleteKey (SAVE_GAME + " " + name);
	}
	public int GetOfflineTime()
	{
		DateTime saved = Get ("savedAt", DateTime.MinValue);

		if(saved == DateTime.MinValue)
		{
			return 0;
		}

		try {
			int timeSpend = Convert.ToInt32((((ApiManager.Instance.serverDateTime == null) ? DateTime.UtcNow : ((DateTime)ApiManager.Instance.serverDateTime)) - saved).TotalSeconds);

			if (timeSpend < 0)
				return 0;

			return timeSpend;
		} catch (Exception exception) {
			return 0;
		}

	}

	public static void SaveFloat(string name, float value, bool forceImmediateCommit = false)
	{
		Save(name, value, forceImmediateCommit);
	}

	public static byte[] PrepareEncryptedData(SaveGameData saveGameData = null)
	{
		if (saveGameData == null) 
		{
			saveGameData = Instance.gameData;
		}

		MemoryStream stream = new MemoryStream();

		Instance.binaryFormatter.Serialize(stream, saveGameData);
		byte[] bytes = stream.ToArray();

		return CryptographyClass.Encrypt(bytes);
	}

	public static T Get<T>(string name, T defaultValue = default (T))
	{
		try {
			return (T) Instance.gameData.dictionary[name];
		} 
		catch (KeyNotFoundException e) {
			return defaultValue;
		} 
		catch (InvalidCastException e) {
			Type defaultType = defaultValue.GetType ();
			Type savedDataType = Instance.gameData.dictionary [name].GetType ();
			throw new Exception (string.Format (THE_VALUE_TYPE_YOURE_TRYING_TO_GET, defaultType, savedDataType));
		}
	}

	void TryToAddDictionaryItem(SaveGameData gameData, string key)
	{
		string decryptedData = XORCipher.Decrypt(PlayerPrefs.GetString(SAVE_GAME + " " + key));

		if (!string.IsNullOrEmpty (decryptedData))
		{
			if (key.Equals ("savedAt")) {
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<DateTime> (decryptedData));
			} else if (key.Equals ("timePlayed")) {
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<TimeSpan> (decryptedData));
			} else if (key.Equals ("money") || key.Equals ("earnedMoney") || key.Equals ("earnedMoneyCurrentPrestige"))
			{
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<UInt64> (decryptedData));
			} else if (key.Equals ("crystals") || key.Equals ("fans")) {
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<long> (decryptedData));
			} else if (key.Equals ("prestige")) {
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<int> (decryptedData));
			} else if (key.Equals ("percentOfIncreasePriceOfCars") || key.Equals ("kiteBonusTimeLeft") || key.Equals ("roeBonusTimeLeft")) 
			{
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<float> (decryptedData));
			} else if (key.Equals ("hasNegativeAmountOfMoney")) {
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<bool> (decryptedData));
			} else {
				gameData.dictionary.Add (key, JsonConvert.DeserializeObject<string>(decryptedData));
			}
		}
	}

	void LoadGame()
	{
		if (ShouldImportDataFromSinglePlayerPrefs ()) 
		{
			ImportDataFromSinglePlayerPrefs ();
		}

		if (SaveGameExists ())
		{
			gameData = GetSaveGameDataFromPlayerPrefs ();

			if (gameData.dictionary == null) {
				gameData.dictionary = new Dictionary<string, object>();

				throw new Exception (ERROR_DESERIALIZING_SAVED_GAME);
			}

			saveGameIsLoaded = true;
			timePlayedAtStart = Get ("timePlayed", TimeSpan.Zero);
		}
		else 
		{
			saveGameIsLoaded = false;

			if (PlayerPrefs.HasKey (ON_NICK_WAS_SAVED)) {
				Crashlytics.RecordCustomException ("Nick was not read from memory.", PlayerPrefs.GetString (ON_NICK_WAS_SAVED, string.Empty), string.Empty);
			}
		}

		timeAtStart = Player.DateTimeUtcNow();

		EventManager.TriggerEvent ("saveGameLoadingCompleted");
	}

	static bool SaveGameExists()
	{
		return PlayerPrefs.HasKey("savegame nick");
	}
	void Start()
	{
		LoadGame();
	}

	public void LoadSaveGameFromCloud (byte[] cloudData)
	{
		SaveEncryptedDataToPlayerPrefs(cloudData);
		DeleteAllKeys ();
		ImportDataFromSinglePlayerPrefs();
		gameData = GetSaveGameDataFromPlayerPrefs ();
	}

	public static string GetSaveGameData()
	{
		return Convert.ToBase64String(PrepareEncryptedData());
	}

	public static bool IsGameLoaded()
	{
		return Instance.saveGameIsLoaded;
	}

	public static bool GetBool(string name, bool defaultValue = false)
	{
		return Get<bool>(name, defaultValue);
	}

	public static float GetFloat(string name, float defaultValue = 0f)
	{
		return Get<float>(name, defaultValue);
	}

	public static UInt64 GetUlong(string name, UInt64 defaultValue = 0)
	{
		return Get<UInt64>(name, defaultValue);
	}

	static void UpdateKey<T>(string key, T value)
	{
		Instance.gameData.dictionary[key] = value;
		PlayerPrefs.SetString (SAVE_GAME + " " + key, XORCipher.Encrypt(JsonConvert.SerializeObject(Convert.ToString(value, CultureInfo.InvariantCulture))));
	}

	public static void SaveTimeSpan(string name, TimeSpan value, bool forceImmediateCommit = false)
	{
		Save(name, value, forceImmediateCommit);
	}

	public static TimeSpan GetTimeSpan(string name, TimeSpan defaultValue = default (TimeSpan))
	{
		return Get<TimeSpan>(name, defaultValue);
	}

	public static string GetString(string name, string defaultValue = null)
	{
		return Get<string>(name, defaultValue);
	}

	public static void SaveString(string name, string value, bool forceImmediateCommit = false)
	{
		Save(name, value, forceImmediateCommit);
	}

	public static TimeSpan GetTimePlayed(DateTime now = default(DateTime))
	{
		if (now == default(DateTime)) 
		{
			now = Player.DateTimeUtcNow();
		}

		TimeSpan diff = now - Instance.timeAtStart;
		return Instance.timePlayedAtStart + diff;
	}

	void Commit()
	{
		DateTime now = Player.DateTimeUtcNow();
		commitTime = now;

		UpdateKey("timePlayed", GetTimePlayed(now));

		if (canSaveSavedAt) {
			UpdateKey ("savedAt", now);
		}

		PlayerPrefs.Save();
	}

	void PrepareCommit()
	{
		if (isCommitting) 
		{
			return;
		}

		DateTime now = Player.DateTimeUtcNow();
		double timeDifference = (now - commitTime).Duration().TotalSeconds;

		float waitingTime = COMMIT_TIME_INTERVAL - (float)timeDifference;

		waitingTime = Math.Max(waitingTime, MIN_WAITING_TIME);
		coroutine = WaitingToCommitCoroutine(waitingTime);
		StartCoroutine(coroutine);
	}

	IEnumerator WaitingToCommitCoroutine(float waitingTime)
	{
		isCommitting = true;
		yield return new WaitForSeconds(waitingTime);
		Commit();
		isCommitting = false;
	}

	public void ForceInstantCommit()
	{
		if (isCommitting) 
		{
			StopCoroutine(coroutine);
			isCommitting = false;
		}

		Commit();
	}

	public static void Save<T>(string name, T value, bool forceImmediateCommit = false)
	{
		UpdateKey(name, value);

		if (forceImmediateCommit) 
		{
			Instance.ForceInstantCommit ();
		} 
		else
		{
			Instance.PrepareCommit ();
		}

	}

	public static void ClearSavedGame()
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();

		Instance.gameData = new SaveGameData ();

		SceneManager.LoadScene("isb_Game");
		Player.Instance.Load ();
	}

	public static void SaveBool(string name, bool value, bool forceImmediateCommit = false)
	{
		Save(name, value, forceImmediateCommit);
	}

	public static void SaveUlong(string name, UInt64 value, bool forceImmediateCommit = false)
	{
		Save(name, value, forceImmediateCommit);
	}

	public static void SaveInt(string name, int value, bool forceImmediateCommit = false)
	{
		Save(name, value, forceImmediateCommit);
	}

	public static int GetInt(string name, int defaultValue = 0)
	{
		return Get<int>(name, defaultValue);
	}

	public static void SaveLong(string name, long value, bool forceImmediateCommit = false)
	{
		Save(name, value, forceImmediateCommit);
	}

	public static long GetLong(string name, long defaultValue = 0)
	{
		return Get<long> (name, defaultValue);
	}

	void OnApplicationQuit()
	{
		OnPauseOrQuit();
	}

	void OnPauseOrQuit()
	{
		if (SceneManager.GetActiveScene ().name.Equals("isb_Game")) {
			Achievements.Instance.Save ();
			Notifications.Instance.Set();
			ForceInstantCommit ();
		}
	}

	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			OnPauseOrQuit();
		}

		else
		{
			NotificationManager.CancelAll ();
		}
	}

	public int GetBonusToEarningsTime()
	{
		DateTime time = SaveGame.Get ("savedAt", new DateTime ());
		if(time == new DateTime() || Singleton<Bonuses>.Instance.timeWhenBonusToEarningsWillFinish == new DateTime())
		{
			return 0;
		}
		try {
			TimeSpan timeSpend = Singleton<Bonuses>.Instance.timeWhenBonusToEarningsWillFinish - time;
			return Convert.ToInt32(timeSpend.TotalSeconds);
		} catch (Exception exception) {
			return 0;
		}

	}

	#region Encryption

	public SaveGameData GetSaveGameDataFromPlayerPrefs()
	{
		SaveGameData saveGameData = new SaveGameData ();
		saveGameData.dictionary = new Dictionary<string, object>();
		SaveKeyName keyName = new SaveKeyName ();

		foreach (FieldInfo fieldInfo in SaveKeyName.GetAllFields()) {
			TryToAddDictionaryItem (saveGameData, Convert.ToString (fieldInfo.GetValue (keyName)));
		}

		return saveGameData;
	}

	static SurrogateSelector GetSurrogateSelector()
	{
		SurrogateSelector surrogateSelector = new SurrogateSelector();
		Vector3SerializationSurrogate vector3SS = new Vector3SerializationSurrogate();
		Vector2SerializationSurrogate vector2SS = new Vector2SerializationSurrogate();

		surrogateSelector.AddSurrogate(typeof(Vector3), new StreamingContext(StreamingContextStates.All), vector3SS);
		surrogateSelector.AddSurrogate(typeof(Vector2), new StreamingContext(StreamingContextStates.All), vector2SS);

		return surrogateSelector;
	}

	void DeleteAllKeys()
	{
		SaveKeyName keyName = new SaveKeyName ();

		foreach (FieldInfo fieldInfo in SaveKeyName.GetAllFields()) {
			PlayerPrefs.DeleteKey (SAVE_GAME + " " + Convert.ToString (fieldInfo.GetValue (keyName)));
		}

		gameData.dictionary.Clear ();
	}
	#endregion

	#region Migration
	bool ShouldImportDataFromSinglePlayerPrefs()
	{
		return PlayerPrefs.HasKey (SAVE_GAME) && !PlayerPrefs.HasKey ("savegame nick");
	}

	void ImportDataFromSinglePlayerPrefs()
	{
		string encryptedData = PlayerPrefs.GetString (SAVE_GAME);
		SaveGameData unencryptedSaveGameData = GetSaveGameData (encryptedData);

		foreach (KeyValuePair<string, object> keyValuePair in unencryptedSaveGameData.dictionary) {
			PlayerPrefs.SetString (SAVE_GAME + " " + keyValuePair.Key, XORCipher.Encrypt(JsonConvert.SerializeObject(Convert.ToString(keyValuePair.Value, CultureInfo.InvariantCulture))));
		}

		PlayerPrefs.Save ();
	}

	void SaveEncryptedDataToPlayerPrefs(byte[] bytes)
	{
		string text = Convert.ToBase64String(bytes);
		PlayerPrefs.SetString (SAVE_GAME, text);
		PlayerPrefs.Save ();
	}

	public SaveGameData GetSaveGameData(string text)
	{
		byte[] bytes = Convert.FromBase64String (text);
		byte[] unencryptedBytes = CryptographyClass.Decrypt (bytes);

		MemoryStream stream = new MemoryStream(unencryptedBytes);
		return (SaveGameData)binaryFormatter.Deserialize(stream);
	}
	#endregion
}
