/*
 * Runs a guided tutorial that shows one step at a time. Each TutorialStep maps to an optional
 * assistant message and an optional hand animation. A step appears only when the tutorial is not
 * skipped, no other step is in progress, and the step is not in the saved shownTutorials.
 * TryToShow opens a step and records everything it spawns in animations. TryToHide, called for the
 * same step, destroys those objects, records the step and saves through Player.Instance. While a
 * step is open, UpdateButtons can grey out and disable listed buttons, and Skip turns the tutorial
 * off and re-enables them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : Singleton<Tutorial>
{
    public GameObject containerForSpriteRendererAnimation;
    /// <summary>
    /// UpdateButtons recolours only the first (Count - disabledButtonImages.Count) buttons. With 5
    /// buttons and 2 images, buttons 1–3 are recoloured, buttons 4–5 only change interactable, and
    /// the 2 images are tinted directly.
    /// </summary>
    public List<Button> disabledButtons;
    public List<Image> disabledButtonImages;
    public GameObject skipButton;
    [HideInInspector]
    public bool assistantIsVisible;

    /// <summary>
    /// Holds every object spawned for the open step: hand prefabs, the assistant and parking
    /// flashes. TryToHide destroys and clears all of them together.
    /// </summary>
    private List<GameObject> animations = new List<GameObject>();

    private List<TutorialMessageData> tutorialMessageDatas;
    private TutorialData tutorialData;

    private readonly Color disabledColor = new Color(0.8f, 0.8f, 0.8f);
    private readonly Color enabledColor  = new Color(1, 1, 1);
    /// <summary>
    /// Set by TryToShow and cleared by TryToHide. While true, no other step can show, and
    /// ShowStandWorkAnimation keeps looping.
    /// </summary>
    private          bool  inProgress;

    /// <summary>
    /// Set by TryToShow and read by TryToHide, Skip and the assistant's click handlers to decide
    /// which step to close.
    /// </summary>
    private TutorialMessageData currentTutorial;

    public void DisableButton(Button button, bool setColor)
    {
        // Once skipped, buttons are left interactable. EnableButton has no such check, so Skip can
        // still restore them.
        if (tutorialData.skip) return;

        button.interactable = false;
        if (setColor)
            button.GetComponent<Image>().color = disabledColor;
    }

    public void EnableButton(Button button, bool setColor)
    {
        button.interactable = true;
        if (setColor)
            button.GetComponent<Image>().color = enabledColor;
    }

    public void TryToHide(TutorialStep step)
    {
        // Null before any step has shown. A hide request for a step other than the open one is
        // ignored, so a stale hide cannot close the current step.
        if (currentTutorial == null) return;
        if (currentTutorial.name != step) return;

        foreach (var animation in animations)
        {
            Destroy(animation);
        }

        animations.Clear();
        inProgress    = false;
        skipButton.SetActive(false);
        // Recording the step in the saved data is what keeps TryToShow from offering it again.
        tutorialData.shownTutorials.Add(step);
        Player.Instance.SaveTutorial(tutorialData);
        assistantIsVisible = false;
    }

    private void Start()
    {
        // TryToShow can call Start before Unity does, so the later Unity call returns here without
        // reloading data or starting a second first-step coroutine.
        if (tutorialData != null) return;

        tutorialData = Player.Instance.tutorialData;
        // Entries with an empty message show no assistant, only a hand.
        // AdditionalAnimationType.Null spawns no hand. Messages are used as localization keys in
        // ShowAssistant.
        tutorialMessageDatas = new List<TutorialMessageData>
        {
            new TutorialMessageData(TutorialStep.EnteringNick,        "",                                                                                                                                                                                                           AdditionalAnimationType.SpriteRenderer),
            new TutorialMessageData(TutorialStep.BuildButton,         "",                                                                                                                                                                                                           AdditionalAnimationType.Image),
            new TutorialMessageData(TutorialStep.BuildingOfStand1, "Brawo! \n Wybudowałeś swoje pierwsze stanowisko. Aktualnie nie ma surowców w magazynie. \n Kliknij w guzik, aby w szybki sposób uzupełnić ten surowiec.",    AdditionalAnimationType.SpriteRenderer),
            new TutorialMessageData(TutorialStep.RawMaterialAtStand,  "Aktualnie nie posiadasz pracowników",                                                                                                                                                                        AdditionalAnimationType.SpriteRenderer),
            new TutorialMessageData(TutorialStep.StandFinishedProduction, "Brawo! \n Wyprodukowałeś pierwszy podzespół. Zaraz po zjechaniu z linii produkcyjnej zostanie on sprzedany. Na parking będą wjeżdżać tylko w pełni wyprodukowane samochody. \n Kontynuuj budowę podzespołów, aby zarobić na kolejne stanowisko.", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.BuildingOfStand2, "Każde stanowisko ma indywidualny surowiec, który jest potrzebny do rozwinięcia półproduktu - pamiętaj, aby nigdy ich nie zabrakło.",     AdditionalAnimationType.Image),
            new TutorialMessageData(TutorialStep.UpgradeButton, "W tym miejscu możesz modernizować swoje budynki.", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.SelectingWorker, "Cecha pracownika oznacza jego mocne strony. Weź je pod uwagę przeglądając listę kandydatów.", AdditionalAnimationType.Image),
            new TutorialMessageData(TutorialStep.RepairOfStand, "Stanowisko wymaga przeglądu, napraw je sam lub zatrudnij konserwatora w dziale personalnym.", AdditionalAnimationType.SpriteRenderer),
            new TutorialMessageData(TutorialStep.WholeProductionLineWasBuilt, "Brawo! \n Zbudowałeś całą linię produkcyjną. Spróbuj wyprodukować swój pierwszy samochód. \n Pamiętaj, aby pilnować stan surowców na każdym stanowisku!", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.CarWasProduced, "Wyprodukowane auta będą trafiać na parking. Modernizuj go, aby zwiększać jego pojemność.", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.CarParked, "Poczekaj chwilę, a na pewno znajdzie się kupiec. Możesz przyśpieszyć sprzedaż klikając tutaj.", AdditionalAnimationType.SpriteRenderer),
            new TutorialMessageData(TutorialStep.RawMaterials, "Tutaj możesz monitorować stan swoich surowców oraz dokupić je na zapas.", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.TrainingOfWorker, "Gdy pracownik nabierze doświadczenia można wysłać go na szkolenie. Pamiętaj, że w czasie jego trwania nie będzie mógł pracować.", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.Production, "Możesz tutaj ulepszyć produkowany samochód lub zlecić badanie nowego modelu. Niektóre z modeli wymagają \"prestiż\" - możesz go zdobyć dobrze rozwijając firmę i sprzedając ją zainteresowanemu kupcowi.", AdditionalAnimationType.Null),
            new TutorialMessageData(TutorialStep.Bonuses, "Tutaj możesz wydać swoje kryształy. Pamiętaj, że tylko bonusy permanentne zostaną z tobą na stałe - nawet po prestiżu", AdditionalAnimationType.Null),
        };

        StartCoroutine(TryToShowFirstTutorialInNextFrame());
    }

    private IEnumerator TryToShowFirstTutorialInNextFrame()
    {
        // Yielding null defers the first step by one frame after Start.
        yield return null;
        // The callback disables the buttons only if the nickname step actually opens.
        TryToShow(TutorialStep.EnteringNick, () => UpdateButtons(false));
    }

    public void Skip()
    {
        // The flag is saved first, and TryToHide then saves again with the current step added to
        // shownTutorials.
        tutorialData.skip = true;
        Player.Instance.SaveTutorial(tutorialData);
        TryToHide(currentTutorial.name);
        UpdateButtons(true);
    }

    public void TryToShow(TutorialStep step, UnityEngine.Events.UnityAction fun = null, float delay = 0f)
    {
        if (tutorialData == null) Start();

        // All three checks must pass. A repeated call for an open or already shown step does
        // nothing, including its callback.
        if (!tutorialData.skip && !inProgress && !tutorialData.shownTutorials.Contains(step))
        {
            inProgress = true;
            skipButton.SetActive(true);
            currentTutorial = tutorialMessageDatas.FirstOrDefault(index => index.name == step);

            // assistantIsVisible becomes true at once, even though the assistant appears only
            // after delay seconds.
            if (currentTutorial.message != string.Empty)
            {
                StartCoroutine(ShowAssistant(delay));
                assistantIsVisible = true;
            }

            if (currentTutorial.name == TutorialStep.BuildButton)
                UpdateButtons(false);

            GameObject animation = null;
            // The SpriteRenderer hand is parented under containerForSpriteRendererAnimation. The
            // Image hand is parented under this object.
            if (currentTutorial.additionalAnimationType == AdditionalAnimationType.SpriteRenderer)
                animation = Instantiate(Resources.Load("Animations/Tutorial hand sprite renderer") as GameObject, containerForSpriteRendererAnimation.transform);
            else if (currentTutorial.additionalAnimationType == AdditionalAnimationType.Image)
                animation = Instantiate(Resources.Load("Animations/Tutorial hand image") as GameObject, transform);

            if (animation != null)
            {
                // The Animator state name is built from the step, for example BuildButton plays
                // "BuildButton Tutorial hand".
                animation.GetComponent<Animator>().Play(currentTutorial.name + " Tutorial hand");
                animations.Add(animation);
            }

            // Runs synchronously right after setup, before any delayed assistant exists.
            fun?.Invoke();
        }
    }

    private IEnumerator ShowAssistant(float time)
    {
        // currentTutorial is read after this wait, so the assistant shows whichever step is
        // current when the wait ends.
        yield return new WaitForSeconds(time);

        GameObject assistant = Instantiate(Resources.Load("Animations/Assistant animation") as GameObject, transform);
        GameObject message   = assistant.transform.Find("Message").gameObject;
        message.GetComponent<TMPro.TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation(currentTutorial.message);
        // The message gets a Button added at runtime, so clicking the text or Close both hide the
        // step.
        message.AddComponent<Button>().onClick.AddListener(() => TryToHide(currentTutorial.name));
        assistant.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() => TryToHide(currentTutorial.name));
        animations.Add(assistant);
    }

    public IEnumerator TryToShowWithDelay(TutorialStep step)
    {
        yield return new WaitForSeconds(0.5f);
        TryToShow(step);
    }

    public IEnumerator ShowStandWorkAnimation(StandAppearance standAppearance)
    {
        // The first pulse comes after half a cycle (1.925 / 2 = 0.9625 s), then every 1.925 s. The
        // loop ends at the first check after TryToHide clears inProgress.
        float time = 1.925f;
        float timeInterval = time / 2f;
        yield return new WaitForSeconds(timeInterval);
        while (inProgress)
        {
            standAppearance.progressbar.StartAnimation();
            yield return new WaitForSeconds(time);
        }
    }

    public void ShowParkingFlashAnimation()
    {
        // The flash does not set inProgress, but it is destroyed along with the open step's
        // objects in TryToHide.
        GameObject animation = Instantiate(Resources.Load("Animations/Parking flash") as GameObject, containerForSpriteRendererAnimation.transform);
        animations.Add(animation);
    }

    public void UpdateButtons(bool active)
    {
        var i = 0;

        foreach (var disabledButton in disabledButtons)
        {
            i++;
            // i is 1-based, so the comparison covers exactly the leading buttons described on the
            // disabledButtons field.
            if (active)
                EnableButton(disabledButton, i <= disabledButtons.Count - disabledButtonImages.Count);
            else
                DisableButton(disabledButton, i <= disabledButtons.Count - disabledButtonImages.Count);
        }
            

        foreach (var disabledButtonImage in disabledButtonImages)
        {
            // Images are tinted even when the tutorial is skipped, because the skip check lives
            // only in DisableButton.
            disabledButtonImage.color = active ? enabledColor : disabledColor;
        }
    }
}
