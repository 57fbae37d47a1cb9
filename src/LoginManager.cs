/*
 * Runs the nickname registration screen and shows a loading panel when a cloud save is available.
 * A submit click trims and pre-validates the nick, then sends it to the server, while a
 * five-second coroutine shows a waiting indicator if no reply has arrived. A successful reply
 * either fires the registered event and loads the game scene, or, when the screen is used for a
 * nick change, stores the new nick and token and re-uploads player stats. Server and connection
 * errors are sorted into localized red messages in the same text field that also carries the terms
 * and privacy links.
 */
using System.Collections;
using I2.Loc;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public class LoginManager : Singleton<LoginManager>
{
    public TMP_InputField nickInputField;
    public GameObject congratulations;
    public GameObject description;
    public TextMeshProUGUI errorText;
    public GameObject waitingForServerResponse;
    public Button submitButton;
    public GameObject loadingText;
    public GameObject backgroundColor;
    public GameObject loadingFromCloud;
    /// <summary>
    /// Set by ShowNickError and cleared only by HideError, so it marks that errorText holds a nick
    /// error rather than the policy text.
    /// </summary>
    private bool nickErrorShow;
    /// <summary>
    /// Despite its name, it is set in every server callback, so the slow-request coroutine only
    /// checks whether any reply has come back yet.
    /// </summary>
    private bool noInternet;
    private bool allreadyCreatedSaveGame;

    private void Awake()
    {
        // An unassigned congratulations object marks this screen as a nick change, which sends a
        // successful registration to OnChangeOfNick instead of loading the game.
        allreadyCreatedSaveGame = congratulations == null;
        // Together with the three-character minimum in PreValidateNick, a typed nick can be 3 to
        // 16 characters long.
        nickInputField.characterLimit = 16;
        // Clears the text but leaves nickErrorShow set, so a later HideError still hides the
        // field.
        nickInputField.onEndEdit.AddListener(delegate
        {
            if (nickErrorShow)
            {
                errorText.text = string.Empty;
            }
        });
        submitButton.onClick.AddListener(delegate
        {
            errorText.text = string.Empty;
            ProcessRegistrationClick();
        });
        if (Singleton<SaveGameCloud>.Instance.saveGameIsAvailable && !allreadyCreatedSaveGame)
        {
            ShowLoadingFromCloudPanel();
        }

        StartCoroutine(ShowPrivacyPolicyMessage());
    }

    public void ProcessRegistrationClick()
    {
        // The trimmed value is written back so the field shows exactly what is checked; for
        // example, "  ab " becomes "ab", which fails the length check.
        string nick = nickInputField.text.Trim();
        nickInputField.text = nick;
        bool preValidationSuccess = PreValidateNick(nick);
        if (preValidationSuccess)
        {
            InitiateRegistration(nick);
        }
    }

    private bool PreValidateNick(string nick)
    {
        if (nick.Length < 3)
        {
            ShowNickIsTooShortError();
            return false;
        }

        if (!RegexConstantsAndFunction.NameIsCorrect(nick))
        {
            ShowInvalidNickFormatError();
            return false;
        }

        return true;
    }

    private void InitiateRegistration(string nick)
    {
        // Input stays locked while the request is pending, and only the two failure callbacks
        // unlock it.
        nickInputField.interactable = false;
        submitButton.interactable = false;
        // Reset before the timer starts, so a reply left over from an earlier attempt cannot
        // suppress the indicator.
        noInternet = false;
        StartCoroutine(CheckIfRequestTakesTooLong());
        ApiManager.Instance.Register(nick, false, delegate(JObject response)
        {
            // A reply carrying an auth_token counts as success, and any other reply is read as a
            // backend error from its errors field.
            JToken token = JObject.Parse(response.ToString());
            string authToken = (string) token.SelectToken("auth_token");
            if (!string.IsNullOrEmpty(authToken))
            {
                if (allreadyCreatedSaveGame)
                {
                    OnChangeOfNick(nick, authToken);
                }
                else
                {
                    EventManager.TriggerEvent("registered", nick, authToken);
                    LoadGameScene();    
                }
            }
            else
            {
                string error = (string) token.SelectToken("errors");
                ProcessBackendError(error);
            }

            // Stops CheckIfRequestTakesTooLong from showing the indicator when the reply comes
            // back within five seconds.
            noInternet = true;
            waitingForServerResponse.SetActive(false);
        }, delegate
        {
            ShowCheckYourInternetConnectionError();
            noInternet = true;
            waitingForServerResponse.SetActive(false);
            nickInputField.interactable = true;
            submitButton.interactable = true;
        }, delegate(string error)
        {
            ShowConnectionError(error);
            noInternet = true;
            waitingForServerResponse.SetActive(false);
            nickInputField.interactable = true;
            submitButton.interactable = true;
        });
    }

    /// <summary>
    /// Only a message containing "already exists" maps to the nick-taken text, and anything else
    /// gets the generic server-problem text.
    /// </summary>
    private void ProcessBackendError(string error)
    {
        if (error.Contains("already exists"))
        {
            ShowNickAlreadyExistsError();
        }
        else
        {
            ShowUnknownNickError();
        }
    }

    private void ShowCheckYourInternetConnectionError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Sprawdź czy jesteś połączony z internetem."));
    }

    private void ShowNickIsTooShortError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Nick powinien składać się przynajmniej z 3 znaków."));
    }

    private void ShowInvalidNickFormatError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Nick może zawierać tylko litery i cyfry."));
    }

    private void ShowNickAlreadyExistsError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Ten nick jest już zajęty."));
    }

    private void ShowUnknownNickError()
    {
        ShowNickError(LocalizationManager.GetTextTranslation("Wystąpił problem z serwerem. Spróbuj ponownie za chwilę."));
    }

    /// <summary>
    /// Every nick error shares this red styling and sets the flag that onEndEdit and HideError
    /// check.
    /// </summary>
    private void ShowNickError(string error)
    {
        errorText.color = Color.red;
        errorText.text = error;
        errorText.gameObject.SetActive(true);
        nickErrorShow = true;
    }

    /// <summary>
    /// Connection error strings are sorted with the same substring rule as backend errors.
    /// </summary>
    private void ShowConnectionError(string error)
    {
        ProcessBackendError(error);
    }

    private void LoadGameScene()
    {
        loadingText.SetActive(true);
        congratulations.SetActive(false);
        description.SetActive(false);
        errorText.gameObject.SetActive(false);
        nickInputField.gameObject.SetActive(false);
        submitButton.gameObject.SetActive(false);
        StartCoroutine(ContinueLoadingGameInNextFrame());
    }

    /// <summary>
    /// Waiting one frame lets the loading text switched on in LoadGameScene be drawn before the
    /// synchronous scene load starts.
    /// </summary>
    private IEnumerator ContinueLoadingGameInNextFrame()
    {
        yield return null;
        SceneManager.LoadScene("isb_Game");
    }

    /// <summary>
    /// The new token is encrypted before ApiManager stores it, and the nick is saved locally before
    /// the country code, money, fans and prestige are sent again under the new account.
    /// </summary>
    private void OnChangeOfNick(string newNick, string newToken)
    {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.ProblemWithAccount);
        ApiManager.Instance.SetAuthToken(XORCipher.Encrypt(newToken));
        Player.Instance.nick = newNick;
        SaveGame.SaveString("nick", newNick, false);
        // Both failure delegates clear the stored country code, and the first one also reports a
        // lost connection.
        ApiManager.Instance.SavePlayersCountryCode(Player.Instance.countryCode, null, delegate
        {
            Player.Instance.countryCode = string.Empty;
            SaveGame.SaveString("countryCode", string.Empty, false);
            NoInternetConnection.Instance.OnNoInternetConnection(true);
        }, delegate
        {
            Player.Instance.countryCode = string.Empty;
            SaveGame.SaveString("countryCode", string.Empty, false);
        });
        ApiManager.Instance.SavePlayersEarnedMoney();
        ApiManager.Instance.SavePlayersFans();
        ApiManager.Instance.SavePlayersPrestige();
    }

    /// <summary>
    /// The cloud save is loaded before the scene change so the game scene starts with that data.
    /// </summary>
    public void LoadDataFromCloud()
    {
        Singleton<SaveGameCloud>.Instance.Load();
        HideLoadingFromCloudPanel();
        LoadGameScene();
    }

    public void HideLoadingFromCloudPanel()
    {
        // backgroundColor is optional, so it is only toggled when a reference is assigned.
        if (backgroundColor)
        {
            backgroundColor.SetActive(true);
        }

        loadingFromCloud.SetActive(false);
    }

    public void ShowLoadingFromCloudPanel()
    {
        if (backgroundColor)
        {
            backgroundColor.SetActive(false);
        }

        loadingFromCloud.SetActive(true);
    }

    private IEnumerator ShowPrivacyPolicyMessage()
    {
        // The one-frame yield below means the text is set up after the newly added components have
        // been through a frame.
        gameObject.AddComponent<AppearanceOfText>();
        errorText.gameObject.AddComponent<OpenHyperlinks>();
        yield return null;
        errorText.gameObject.SetActive(false);
        // Uses a non-red colour so this message looks different from nick errors.
        errorText.color = new Color32(121, 227, 235, 255);
        errorText.text = Language.Get("By clicking Confirm you accept our ") + OpenHyperlinks.GetLink(OpenHyperlinks.termsAndConditionsUrl, Language.Get("Terms and Conditions"))
                                                                              + Language.Get(" and ") + OpenHyperlinks.GetLink(OpenHyperlinks.privacyPolicyUrl, Language.Get("Privacy Policy"));
    }

    public void HideError()
    {
        if (nickErrorShow)
        {
            errorText.gameObject.SetActive(false);
            nickErrorShow = false;
        }
    }
     
    /// <summary>
    /// The indicator pulses only if noInternet is still false after five seconds, which means no
    /// callback has run yet.
    /// </summary>
    private IEnumerator CheckIfRequestTakesTooLong()
    {
        yield return new WaitForSeconds(5f);
        if (!noInternet)
        {
            waitingForServerResponse.SetActive(true);
            waitingForServerResponse.GetComponent<Animator>().SetBool("Slow pulse", true);
        }
    }
}
