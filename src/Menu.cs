/*
 * Drives the main game menu. On start it turns off a fixed set of buttons, and if the camera
 * reports a low screen aspect it collapses both side panels. One frame later it shows the player's
 * country flag. Each side panel slides by a shared offset, and one bool per panel records its
 * state, so every move both shifts the panel and flips that bool. The other public methods either
 * forward button clicks to panel singletons or return lists of child objects found by path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Menu : Singleton<Menu>
{
    public GameObject leftMenu;
    public GameObject rightMenu;
    public GameObject leftMenuHiddenButton;
    public GameObject leftMenuVisibleButton;
    public GameObject rightMenuButton;
    [Tooltip("When to change sprite in left menu button after clicking.")]
    public float leftMenuSpriteChangeDelay = 0.15f;
    public List<Button> leftMenuButtons;
    public List<Button> rightMenuButtons;
    public GameObject flag;

    /// <summary>
    /// Both panels are assumed visible at scene load; the move methods toggle from this starting
    /// state.
    /// </summary>
    private bool isLeftMenuShown = true;
    private bool isRightMenuShown = true;
    /// <summary>
    /// Hiding the left panel adds this offset, so x drops by 130; hiding the right panel subtracts
    /// it, so x rises by 130.
    /// </summary>
    private Vector3 localMenuPosition = new Vector3(-130f, 0f);

    private void Start()
    {
        HideButtons();
        UpdateMenuBasedOnScreenAspect();
        StartCoroutine(UpdateFlagInNextFrame());
    }

    public void ShowLeftPanel()
    {
        // MoveLeftPanel always toggles, so this guard stops a call on an open panel from closing
        // it.
        if (!isLeftMenuShown)
            MoveLeftPanel();
    }

    private void UpdateMenuBasedOnScreenAspect()
    {
        // Both panels start shown, so these calls collapse them and activate the right menu
        // button.
        if (CameraSettings.Instance.IsScreenAspectLow())
        {
            rightMenuButton.SetActive(true);
            MoveLeftPanel();
            MoveRightPanel();
        }
    }

    public void UpdateFlag()
    {
        Sprite flagSprite = Flags.Instance.GetCountryFlag(Player.Instance.countryCode);
        // A null sprite for the country code hides the flag instead.
        if (flagSprite != null)
        {
            this.flag.GetComponent<Image>().sprite = flagSprite; // Change sprite.
            float flagWidth = flagSprite.bounds.size.x; // Get width
            float flagHeight = flagSprite.bounds.size.y; // Get height
            float flagWidthLabel = 2f;  // Default width
            // For a 3:2 flag the ratio is 1.5, so dif is 0.5 and the flag shifts 0.5 × 9.3 = 4.65
            // left; a flag wider than 2:1 gives a negative dif and shifts right.
            float dif = flagWidthLabel - flagWidth / flagHeight; // Difference between default width and width of the current flag in proportion to height
            var opb = 9.3f; // Second pos
            RectTransform rt = flag.GetComponent<RectTransform>();
            // The shift is relative to the current position, so repeated calls add up.
            rt.localPosition = rt.localPosition - new Vector3(dif * opb, 0, 0);
            this.flag.SetActive(true); // Show flag
        }
        else
            this.flag.SetActive(false); // Hide flag
    }

    public IEnumerator UpdateFlagInNextFrame()
    {
        // Yielding null resumes the coroutine on the next frame, after Start has finished.
        yield return null;
        UpdateFlag();
    }

    /// <summary>
    /// Transform.Find returns null for a missing path, and reading gameObject from that null
    /// throws, so these lookups need the named children to exist.
    /// </summary>
    public List<GameObject> GetButtonsToHide()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(TopBar.Instance.transform.Find("Crystals container/Buy button image").gameObject);
        return bla;
    }

    /// <summary>
    /// HideButtons deactivates these at start.
    /// </summary>
    public List<GameObject> GetButtonsThatAreAlwaysToBeTurnedOff()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(transform.Find("Left menu/Company button").gameObject);
        bla.Add(transform.Find("Right menu/Ranking button").gameObject);
        bla.Add(transform.Find("Right menu/Fans duel button").gameObject);
        return bla;
    }

    public List<GameObject> GetButtonsToHideInCompany()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(TopBar.Instance.transform.Find("Konserwator").gameObject);
        return bla;
    }

    public List<GameObject> GetButtonsToHideInFactory()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(TopBar.Instance.transform.Find(".OnParticipantStatusChanged: Defaulting to no-op.").gameObject);
        return bla;
    }

    public List<GameObject> GetButtonsToHideInWarehouse()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(TopBar.Instance.transform.Find("1.2.840.113549.1.9.16.2.15").gameObject);
        return bla;
    }

    public List<GameObject> GetButtonsToHideInNavigation()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(TopBar.Instance.transform.Find("Rewarded mediation type: ").gameObject);
        return bla;
    }

    public List<GameObject> GetButtonsToHideInOffers()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(TopBar.Instance.transform.Find("SnapshotManager#FetchAllCallback").gameObject);
        return bla;
    }

    public List<GameObject> GetButtonsToAlwaysHide()
    {
        List<GameObject> bla = new List<GameObject>();
        bla.Add(transform.Find("OnBinary").gameObject);
        bla.Add(transform.Find("Poly1305 key must be 256 bits.").gameObject);
        bla.Add(transform.Find("The working buffer is already set.").gameObject);
        return bla;
    }

    void HideButtons()
    {
        List<GameObject> tmp = GetButtonsThatAreAlwaysToBeTurnedOff();
        for (int i = 0; i < tmp.Count; i++)
        {
            tmp[i].SetActive(false);
        }
    }

    public void MoveLeftPanel()
    {
        // When shown, adding the offset moves the panel out; when hidden, subtracting it moves the
        // panel back.
        leftMenu.transform.localPosition += localMenuPosition * (isLeftMenuShown ? 1 : -1);
        isLeftMenuShown = !isLeftMenuShown;
        // The sprite swap waits leftMenuSpriteChangeDelay seconds, while button interactivity
        // changes at once.
        StartCoroutine(TurnOnAndOffLeftMenuButtons(leftMenuSpriteChangeDelay));
        foreach (Button btn in leftMenuButtons)
            btn.interactable = isLeftMenuShown;
    }

    public void MoveRightPanel()
    {
        // The sign is the reverse of the left panel, so this panel slides the opposite way.
        rightMenu.transform.localPosition += localMenuPosition * (isRightMenuShown ? -1 : 1);
        isRightMenuShown = !isRightMenuShown;
        foreach (Button btn in rightMenuButtons)
            btn.interactable = isRightMenuShown;
    }
    IEnumerator TurnOnAndOffLeftMenuButtons(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The field is read when the wait ends, so two quick toggles both leave the buttons
        // matching the final state.
        leftMenuHiddenButton.SetActive(!isLeftMenuShown);
        leftMenuVisibleButton.SetActive(isLeftMenuShown);
    }

    #region Buttons

    public void ProductionButton()
    {
        // ShowAllCarsPanel calls the same method and differs only in passing false.
        Singleton<ProductionPanel>.Instance.ShowAllCarsPanel(true);
    }

    public void ShowAllCarsPanel()
    {
        Singleton<ProductionPanel>.Instance.ShowAllCarsPanel(false);
    }

    public void MailboxButton()
    {
        Singleton<MailboxPanel>.Instance.Show(true);
    }

    public void TasksButton()
    {
        Singleton<TasksPanel>.Instance.Show(true);
    }

    public void RawMaterialsButton()
    {
        Singleton<RawMaterials>.Instance.ShowPanel(true, false);
    }

    public void RawMaterialsInCompany()
    {
        // This makes the same call as RawMaterialsButton.
        Singleton<RawMaterials>.Instance.ShowPanel(true, false);
    }

    public void MapButton()
    {
        // The map GameObject is looked up under the parent's Panels child, and the callback hooks
        // the shown panel's Close button to TryToClosePanel for Panel.Map.
        PanelManager.Instance.ShowPanel(
        transform.parent.Find("Panels/Map").gameObject,
        "Uwaga!",
        Background.Play, 
        Panel.Map, 
        true, 
        Direction.Left,
        delegate (GameObject panel) { panel.transform.Find("Close").GetComponent<Button>().onClick.AddListener(delegate { 
            PanelManager.Instance.TryToClosePanel(Panel.Map); });},
        null, 
        null, 
        null,
        null,
        false,
        false,
        false,
        true);
    }
    public void ShowAllPlayerCarsInParkingLot()
    {
        Singleton<ProductionPanel>.Instance.ShowAllPlayerCarsPanel(true);
    }

    public void HumanResourcesButton()
    {
        Singleton<HumanResources>.Instance.Show();
    }

    public void Test()
    {
        Singleton<HumanResources>.Instance.PickedWorkerPanel();
    }

    public void AchievementsButton()
    {
        Singleton<AchievementsPanel>.Instance.Show(true);
    }

    public void BonusesButton()
    {
        Singleton<BonusesPanel>.Instance.Show(true);
    }

    public void DailyLoginButton()
    {
        Singleton<DailyLoginPanel>.Instance.Show(true, false);
    }
    #endregion
}
