/*
 * Waits for the save-game loading event, then routes the player by saved state: no nickname and no
 * old data opens registration, old data is imported and registered under its nickname before the
 * game scene loads, and a saved nickname leads to a server-time sync, then the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using UnityEngine.Events;

public class GameLoadingController : MonoBehaviour
{
    private void OnEnable()
    {
        EventManager.AddListener("saveGameLoadingCompleted", OnSaveGameLoaded);
    }

    private void OnDisable() {
        EventManager.RemoveListener("saveGameLoadingCompleted", OnSaveGameLoaded);
    }

    private void OnSaveGameLoaded () {

        string userNick = SaveGame.GetString("nick", null);
        string authToken = SaveGame.GetString("authToken", null);
        bool nickMissing = string.IsNullOrEmpty(userNick);
        bool oldGameDataAvailable = ImportData.IsOldDataAvailable();

        if(nickMissing && !oldGameDataAvailable) {
            SceneManager.LoadScene("isb_Register");
        }
        else if (nickMissing && oldGameDataAvailable) {
            ImportData.LoadOldData(() => {
                Singleton<ApiManager>.Instance.Register(PlayerPrefs.GetString("Nick"), true, (result) => {
                    // The token is read from the registration response; when it is absent or
                    // empty, nothing is stored but the save is still committed.
                    authToken = (string)JObject.Parse(result.ToString()).SelectToken("auth_token");
                    if(!String.IsNullOrEmpty(authToken)) { Singleton<ApiManager>.Instance.SetAuthToken(XORCipher.Encrypt(authToken)); }
                    Singleton<SaveGame>.Instance.ForceInstantCommit();
                    StartCoroutine(LoadGameSceneInNextFrame());
                }, () => {
                    Singleton<SaveGame>.Instance.ForceInstantCommit();
                    StartCoroutine(LoadGameSceneInNextFrame());
                }, (error) => {
                    Singleton<SaveGame>.Instance.ForceInstantCommit();
                    StartCoroutine(LoadGameSceneInNextFrame());
                });
            });
        }
        
        else {
            Singleton<ApiManager>.Instance.SetServerTime(() => {
                StartCoroutine(LoadGameSceneInNextFrame());
            });
        }
    }


    private void Start()
    {
        Testing.OnGameWasStarted();
    }


    IEnumerator LoadGameSceneInNextFrame()
    {
        // Yielding once delays the scene load to the next frame rather than loading inside the
        // callback.
        yield return null;
        SceneManager.LoadScene("isb_Game");
    }
}
