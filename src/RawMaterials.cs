/*
 * Runs the offline-income panel and its box upgrades, whose tier (one, two or all boxes) sets how
 * long offline earnings can accumulate. ShowPanel hands the panel to PanelManager, and OnShow then
 * sets up the boxes, the max-time label and the purchase buttons for the current tier. The second
 * box is bought with in-game money, and all boxes through a store purchase callback. Each purchase
 * updates the shared rawMaterialsData, saves it through Player and animates the newly unlocked
 * boxes. That data is only assigned in Start, so tier queries made before Start have nothing to
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;
using UnityEngine.Purchasing;

public class RawMaterials : Singleton<RawMaterials>
{
    public const int maxBoxes = 10;

    private int count = 1; // start from one.
    public void ShowPanel(bool force, bool invoke = false)
    {
        PanelManager.Instance.ShowPanel(gameObject, "Przychód offline", Background.Large, Panel.RawMaterials, force, Direction.Right, OnShow, OnClose, null, null, null, false, false, invoke, force);
    }

    void OnShow(GameObject panel)
    {
        ui = panel.GetComponent<RawMaterialsPanelUI>();

        switch (rawMaterialsData.rawMaterialBoxes)
        {
            case RawMaterialBoxes.One:
                SetMaxAwayTime(ui.maxAwayTime, 1);
                // At tier One the panel offers the second box for money, and the all-boxes store
                // button is left as the prefab sets it.
                ui.buySecondBoxButton.GetComponent<PayButton>().SetTypeAndPrice(PayButtonType.Money, boxPriceInMoney);
                ui.buySecondBoxButton.onClick.AddListener(BuySecondBox);
                break;

            case RawMaterialBoxes.Two:
                ui.boxes[1].Show(1);
                SetMaxAwayTime(ui.maxAwayTime, 2);

                ui.buySecondBoxButton.gameObject.SetActive(false);
                ui.buyAllBoxesButton.gameObject.SetActive(true);

                ui.buyAllBoxesButton.onPurchaseComplete.AddListener(BuyAllBoxes);
                // The store purchase button works only after the crystal-buying panel reports it
                // is initialized.
                ui.buyAllBoxesButton.GetComponent<Button>().interactable = BuyingCrystalsPanel.Instance.IsInitialized();
                break;

            case RawMaterialBoxes.All:
                AllBoxesState(false);
                break;
        }
    }

    void OnClose(GameObject panel)
    {
        PanelManager.Instance.TryToClosePanel(Panel.RawMaterials);

        ShowPanel(false, false);
    }

    void BuySecondBox()
    {
        Player.SubtractMoney(boxPriceInMoney);
        rawMaterialsData.rawMaterialBoxes = RawMaterialBoxes.Two;

        Save();

        PanelManager.Instance.TryToRefreshPanel(Panel.RawMaterials);

        // Only box index 1 is revealed, because the loop end is exclusive.
        StartCoroutine(AnimateBoxes(1, 2));

        AnalyticsEvents.EventsManagerMethods.OnSecondBoxWasBought();
    }

    public void BuyAllBoxes(Product product)
    {
        // The tier is stored and saved even if the panel is closed, and the UI is touched only
        // when the panel is visible.
        rawMaterialsData.rawMaterialBoxes = RawMaterialBoxes.All;

        Save();

        if (PanelManager.Instance.IsPanelVisible(Panel.RawMaterials))
        {
            Singleton<ShowHideGameObject>.Instance.HideGameObject(ui.buyAllBoxesButton.gameObject);

            // Passing true skips revealing every box at once, so AnimateBoxes can pop boxes 2 to 9
            // in one by one.
            AllBoxesState(true);

            StartCoroutine(AnimateBoxes(2, 10));
        }
    }

    private readonly WaitForSeconds _s = new WaitForSeconds(0.25f);

    readonly List<int> _boxes = new List<int>();

    /// <summary>
    /// Scales each box from start to count minus one up to 1.25 over 0.5 s and back again (two yoyo
    /// loops), 0.25 s apart; for example, (2, 10) animates eight boxes over about 2 s.
    /// </summary>
    IEnumerator AnimateBoxes(int start, int count)
    {
        for (int i = start; i < count; i++)
        {
            ui.boxes[i].transform.DOScale(new Vector3(buildDiagramRectYToRectHeight, buildDiagramRectYToRectHeight), 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo);
            ui.boxes[i].Show(1);

            yield return _s;
        }
    }

    void AllBoxesState(bool force)
    {
        if (!force)
            ShowAllBoxes();

        SetMaxAwayTime(ui.maxAwayTime, 10);

        ui.arrows.SetActive(false);

        ui.buySecondBoxButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// For i = 2 this gives the translated label followed by a colored "2h".
    /// </summary>
    void SetMaxAwayTime(TextMeshProUGUI text, int i) => text.text = LocalizationManager.GetTextTranslation("Maksymalny czas zarobku offline:") + " <color=#8AD12FFF>" + i + "h</color>";

    void ShowAllBoxes()
    {
        for (int i = 0; i < ui.boxes.Count; i++)
            ui.boxes[i].Show(1);
    }

    private RawMaterialsPanelUI ui;

    void Save() => Singleton<Player>.Instance.SaveRawMaterials(rawMaterialsData);

    void Start() => rawMaterialsData = Singleton<Player>.Instance.rawMaterialsData; // need to be here because of awake fcns order

    public int GetMaxOfflineTime() // yeah, in seconds...
    {
        // One box gives 3600 s, two give 7200 s and all give 36000 s; any other enum value yields
        // 0.
        int i = 3600; // one hour in seconds

        switch (rawMaterialsData.rawMaterialBoxes)
        {
            case RawMaterialBoxes.One: 
                return i; 

            case RawMaterialBoxes.Two: 
                return i * 2; 
            
            case RawMaterialBoxes.All: 
                return i * 10;

            default:
                return 0;
        }
    }

    private RawMaterialsData rawMaterialsData;

    const int boxPriceInMoney = 5000;
    const int boxPriceInCrystals = 10;
    const float anchorMin = 0.5f;
    const float buildDiagramRectYToRectHeight = 1.25f;

    public RawMaterialBoxes GetState() => rawMaterialsData.rawMaterialBoxes;
    /// <summary>
    /// True at every tier below All.
    /// </summary>
    public bool ShouldResetData() => rawMaterialsData.rawMaterialBoxes != RawMaterialBoxes.All;
    public bool AllBoxesWereBought() => rawMaterialsData.rawMaterialBoxes == RawMaterialBoxes.All;
}
