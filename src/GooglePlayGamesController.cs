/*
 * Sets up Google Play Games with saved games enabled, activates it as the Social platform, and
 * then tries to sign in. Sign-in is attempted only on Android, only when the local user is not yet
 * authenticated, and only after an internet check reports a connection. A successful
 * authentication notifies the cloud save singleton, and a failure only logs a warning.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class GooglePlayGamesController : Singleton<GooglePlayGamesController>
{
    protected GooglePlayGamesController()
    {
    }

    #region Unity Methods
    
    private void Start()
    {
        var config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();
                
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.InitializeInstance(config);
        // Activate routes the Social API through Play Games, so the later Social.localUser calls
        // depend on this step running first.
        PlayGamesPlatform.Activate();
        SignIn();
    }

    private static void SignIn()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        if (Social.localUser.authenticated)
        {
            return;
        }
    
        InternetConnectionChecker.CheckConnection(new UnityAction<bool>(OnInternetResultSignIn));
        
    }

    private static void OnInternetResultSignIn(bool result)
    {
        if (!result)
        {
            return;
        }
        
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    private static void ProcessAuthentication(bool success)
    {
        if (success)
        {
            SaveGameCloud.Instance.OnSignIn();
        }
        else
        {
            Debug.LogWarning("Error GooglePlayGames authentication");
        }
    }

    #endregion

}
