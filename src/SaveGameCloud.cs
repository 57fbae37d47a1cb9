/*
 * Keeps one Google Play Games saved-game slot in step with the local save data, on Android. Reads
 * and writes both pass through PrepareCloudOperation, which needs an authenticated user and a live
 * connection, then open the named slot with the longest-playtime conflict strategy and carry on in
 * asynchronous callbacks. A successful read or write caches the raw bytes in saveGameData and sets
 * saveGameIsAvailable from the decoded data. Load depends on a read having filled that cache: it
 * merges chosen local values into the cloud data, re-encrypts it, hands it to SaveGame and
 * switches to the game scene. Results are reported to SettingsPanel or LoginManager.
 */
using UnityEngine;
using UnityEngine.Events;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using System.Text;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using Fabric.Crashlytics;

/// <summary>
/// This class is support only for Android.
/// It is use Google Play Games service to save and load game from cloud.
/// </summary>
public class SaveGameCloud : Singleton<SaveGameCloud>
{
	protected SaveGameCloud()
    {

    }

    /// <summary>
    /// The placeholder receives either a short reason or the caught exception.
    /// </summary>
    const string errorReport = "Unable to save/load game to GooglePlayGames: {0}";
    const string nameOfSaveGameFile = "savegame.dat";
    [HideInInspector] public bool saveGameIsAvailable;
    byte[] saveGameData;

	/// <summary>
	/// Called when [signed in see that save game is available].
	/// </summary>
	public void OnSignIn()
    {
        // Only starts the read; the outcome arrives later in OnSavedGameDataRead.
        PrepareCloudOperation(LoadingProcess);
    }
    
    static void LoadingProcess()
    {
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(nameOfSaveGameFile, GooglePlayGames.BasicApi.DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedForReading);
    }

    /// <summary>
    /// Prepare cloud operation. Check if internet connection is possible and if user is authenticated.
    /// </summary>
    /// <param name="method"></param>
    static void PrepareCloudOperation(UnityAction method)
    {
        // When the user is not authenticated or the connection check fails, the operation stops
        // after a log warning, and no SettingsPanel callback runs.
        if (!Social.localUser.authenticated)
        {
            Debug.LogWarning(string.Format(errorReport, "not authenticated"));
            return;
        }
        // The check is asynchronous and method runs inside its callback, so the try only catches
        // exceptions raised while opening the slot, not those in the later plugin callbacks.
        InternetConnectionChecker.CheckConnection(delegate (bool isConnected)
        {
            if (isConnected)
            {
                try
                {
                    method();
                }
                catch (Exception e)
                {
                    Debug.LogWarning(string.Format(errorReport, e));
                }
            }
            else
            {
                Debug.LogWarning(string.Format(errorReport, "no connection to the Internet"));
            }
        });
    }

	/// <summary>
	/// Saves the game. Called always when save is needed.
	/// </summary>
    public static void Save()
    {
        PrepareCloudOperation(SavingProcess);
    }

    static void SavingProcess()
    {
        // Uses the same slot and strategy as reading; the actual commit happens in
        // OnSavedGameOpenedForWriting.
        PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(nameOfSaveGameFile, GooglePlayGames.BasicApi.DataSource.ReadNetworkOnly, ConflictResolutionStrategy.UseLongestPlaytime, OnSavedGameOpenedForWriting);
    }

    static void OnSavedGameOpenedForReading(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;            
            savedGameClient.ReadBinaryData(game, OnSavedGameDataRead);
        }
        else
        {
            ErrorLoadingGameFromCloud(status);
        }
    }

    static void OnSavedGameDataRead(SavedGameRequestStatus status, byte[] savedGameData)
    {
        // Empty data counts as a load failure even when status is Success, so the error report can
        // then show a Success status.
        if (status != SavedGameRequestStatus.Success || savedGameData.Length == 0)
        {
            ErrorLoadingGameFromCloud(status);
        }
        else
        {
            // GetSaveGameData takes a string, so the bytes are passed as Base64.
            SaveGameData data = SaveGame.Instance.GetSaveGameData(System.Convert.ToBase64String(savedGameData));
            Instance.saveGameData = savedGameData;
            // True only for a non-empty "authToken" entry; a missing key or "" gives false. The
            // cast expects that entry to be a string.
            Instance.saveGameIsAvailable = (data.dictionary.ContainsKey("authToken") && !string.IsNullOrEmpty((string)data.dictionary["authToken"]));
            // The choice panel is shown only on the registration scene; elsewhere the data just
            // stays cached for a later Load.
            if(SceneManager.GetActiveScene().name == "isb_Register")
            {
                LoginManager.Instance.ShowLoadingFromCloudPanel();
            }
		}
    }

    static void OnSavedGameOpenedForWriting(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ISavedGameClient savedGameClient = PlayGamesPlatform.Instance.SavedGame;
            // The description uses the current local time, and the played time comes from
            // SaveGame, which feeds the longest-playtime conflict rule.
            SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder()
            .WithUpdatedDescription("Saved at " + DateTime.Now)
            .WithUpdatedPlayedTime(SaveGame.GetTimePlayed())
            .Build();
            byte[] saveGame = SaveGame.PrepareEncryptedData();
            savedGameClient.CommitUpdate(game, updatedMetadata, saveGame, OnSavedGameWritten);
            // The cache is updated as soon as CommitUpdate is issued, before OnSavedGameWritten
            // reports whether the commit succeeded.
            SaveGameData data = SaveGame.Instance.GetSaveGameData(System.Convert.ToBase64String(saveGame));
            Instance.saveGameData = saveGame;
			Instance.saveGameIsAvailable = (data.dictionary.ContainsKey("authToken") && !string.IsNullOrEmpty((string)data.dictionary["authToken"]));

		}
        else
        {
            ErrorSavingGameToCloud(status);
        }
    }

    /// <summary>
    /// Called always after saving.
    /// </summary>
    /// <param name="status"></param>
    /// <param name="game"></param>
    static void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status != SavedGameRequestStatus.Success)
        {
            ErrorSavingGameToCloud(status);
            return;
        }
        try
        {
            // Exceptions from the panel are sent to Crashlytics instead of escaping from the
            // plugin callback.
            SettingsPanel.Instance.OnSaveSucces();
        }
        catch (Exception e)
        {
            Crashlytics.RecordCustomException(e.Message, "SaveGameCloud - OnSavedGameWritten - NullReferenceException", e.StackTrace);
        }
    }

    static void ErrorSavingGameToCloud(SavedGameRequestStatus status)
    {
        SettingsPanel.Instance.OnSaveError();
    }

    /// <summary>
    /// Load data form cloud.
    /// Call only when player is authenticated.
    /// </summary>
    public void Load()
    {
        // Local values are read before the merge so they can take precedence over the cloud copy.
        string company = Player.Instance.company;
        string leaveCompany = SaveGame.GetString("leaveCompany");
        string takingOverCompany = SaveGame.GetString("takingOverCompany");
        string detectionOfCheating = SaveGame.GetString("detectionOfCheating");
        string settings = SaveGame.GetString("settings");
        SaveGameData data = SaveGame.Instance.GetSaveGameData(System.Convert.ToBase64String(saveGameData));

		// The cloud company fields survive only when the local company is empty and the cloud one
		// is not. With local "" and cloud "X", "X" is kept; with local "Y", "Y" and the two
		// related local fields are written over.
		bool fieldsToOverwriteOrNotExist = string.IsNullOrEmpty(company) && data.dictionary.ContainsKey("company") && !string.IsNullOrEmpty((string)data.dictionary["company"]);
		if (fieldsToOverwriteOrNotExist == false)
		{
			SaveData("company", company, data);        
			SaveData("leaveCompany", leaveCompany, data);
			SaveData("takingOverCompany", takingOverCompany, data);
		}

		// Cheating detection and settings always come from the local copy, unless the local value
		// is empty.
		SaveData("detectionOfCheating", detectionOfCheating, data);
		SaveData("settings", settings, data); 

		// The merged dictionary is re-encrypted and replaces the cached bytes before SaveGame
		// loads them.
		saveGameData = SaveGame.PrepareEncryptedData(data);       
        SaveGame.Instance.LoadSaveGameFromCloud(saveGameData);
        Destroy(SaveGame.Instance.gameObject);
        SceneManager.LoadScene("isb_Game");
        Player.Instance.Load();
        // The coroutine runs on this singleton, so this object must be active to host it.
        StartCoroutine(Player.Instance.TryToLoadCompanyNameFromServer());    
    }

    /// <summary>
    /// A null or empty value leaves any existing entry untouched, so an empty local value never
    /// erases cloud data; otherwise the key is inserted or replaced.
    /// </summary>
    static void SaveData(string key, string value, SaveGameData data)
    {
        if (!string.IsNullOrEmpty(value))
        {
            if (!data.dictionary.ContainsKey(key))
            {
                data.dictionary.Add(key, value);
            }
            else
            {
                data.dictionary[key] = value;
            }
        }
    }

    static void ErrorLoadingGameFromCloud(SavedGameRequestStatus status)
    {
        // Besides logging, the settings panel is told the load failed.
        Debug.LogWarning("Error loading game from GooglePlayGames cloud. Status: " + status);
        SettingsPanel.Instance.OnLoadError();
    }
}
