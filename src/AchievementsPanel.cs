/*
 * Drives the achievements screen and the alerts shown when an achievement changes while that
 * screen is closed. Show opens the panel through PanelManager and passes OnPanelShow as a
 * callback, which clones a template row for each achievement that still has levels and fills it
 * from the achievement's data. Each achievement keeps a reference to its own row, so later
 * progress updates and reward collection refresh or destroy that row directly. While the panel is
 * closed, an update instead starts the menu pulse and spawns an unlocked popup, which Show stops
 * and removes.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementsPanel : Singleton<AchievementsPanel>
{
    public GameObject achievementUnlockedAnimationContainer;

    public Animator menuPulseAnimator;

    string pulseParameter = "Pulse";

    public void Show(bool isSidePanel)
    {
        // The menu button stops pulsing once the panel is opened, and any unlocked popup still on
        // screen is destroyed.
        PanelManager.Instance.ShowPanel(gameObject, "Osiągnięcia", Background.Large, Panel.Achievements, isSidePanel, Direction.Right, OnPanelShow , null, null, null, null, false, false, false, true);

        StartOrStopMenuPulseAnimation(false);

        if (currentAchievementPopup != null)
        {
            Destroy(currentAchievementPopup);
        }
    }

    GameObject currentAchievementPopup;

    public void StartOrStopMenuPulseAnimation(bool shouldPulse)
    {
        menuPulseAnimator.SetBool(pulseParameter, shouldPulse);
    }

    private void OnPanelShow(GameObject panel)
    {
        InformationInPanel(panel);
    }

    #region The unlock animation

    /// <summary>
    /// With the panel visible, the achievement's row is kept in step with the update. With it
    /// closed, the alert plays only when this call did not increase the amount and a reward is
    /// ready to collect.
    /// </summary>
    public void OnAddOrSetAmountForAchievement(long previousAmount, long previousLevel, Achievement achievement, bool increasedAmount)
    {
        //If it's currently being shown, update it?
        if (PanelManager.Instance.IsPanelVisible(Panel.Achievements))
        {
            if (ShouldRefreshAchievementContainer(previousAmount, previousLevel, achievement))
            {
                RefreshAchievementContainer(achievement);
            }
            else if (ShouldDestroyAchievementContainer(achievement))
            {
                Destroy(achievement.container);
            }
        }
        //otherwise just show the animation
        else if (!increasedAmount && achievement.rewardCanBeCollected)
        {
            PlayPulseAnimation();
            PlayAchievementUnlockedAnimation();
        }
    }

    private bool ShouldRefreshAchievementContainer(long previousAmount, long previousLevel, Achievement achievement)
    {
        // A refresh needs a next level and a change in amount or level, so an unchanged
        // achievement skips it. Once no levels remain, the row is destroyed instead.
        return !achievement.NoMoreLevels() && (achievement.amount != previousAmount || achievement.level != previousLevel);
    }

    private bool ShouldDestroyAchievementContainer(Achievement achievement)
    {
        return achievement.NoMoreLevels();
    }

    #endregion

    #region InformationInPanel
    private void InformationInPanel(GameObject panel)
    {
        StartCoroutine(PanelManager.Instance.SetScrollRect(Panel.Achievements, panel.transform.Find("Scroll rect").GetComponent<ScrollRect>(), true, false));
        var template = panel.transform.Find("Scroll rect/Mask/Content/Achievement container").gameObject;
        var sprites = Resources.LoadAll<Sprite>("Sprites/achievements");

        int index = 0;
        int offsetSpriteIndex = 0;

        // index grows before the skip check, so each sprite stays tied to the achievement's
        // position even when finished achievements get no row.
        foreach (var achievement in Achievements.Instance.data.achievements)
        {
            index++;

            // From the third achievement on, one sprite is skipped: positions 1 and 2 use sprites
            // 0 and 1, position 3 uses sprite 3.
            if (index == 3)
            {
                offsetSpriteIndex++;
            }

            if (achievement.NoMoreLevels())
            {
                continue;
            }

            var container = Instantiate(template, template.transform.parent);

            container.transform.Find("Image").GetComponent<Image>().sprite = sprites[index + offsetSpriteIndex - 1];

            achievement.container = container;

            InformationInAchievementContainer(achievement);
        }

        // The template is removed once all clones exist so it does not show as an empty row.
        Destroy(template);
    }

    #endregion

    #region InformationInAchievementContainer
    private void InformationInAchievementContainer(Achievement achievement)
    {
        var container = achievement.container;

        container.transform.Find("Reward").GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTextTranslation("Nagroda:") + "\n" + achievement.GetReward() + "x " + Sprites.crystalsSprite;
        container.transform.Find("Target").GetComponent<TextMeshProUGUI>().text = achievement.GetTarget();
        var collectButton = container.transform.Find("Collect").GetComponent<Button>();
        collectButton.interactable = achievement.rewardCanBeCollected;
        collectButton.GetComponent<Animator>().SetBool(pulseParameter, collectButton.interactable);
        if (collectButton.interactable)
        {
            // Old listeners are cleared first, because a refresh runs this method again on the
            // same button and would otherwise stack click handlers.
            collectButton.onClick.RemoveAllListeners();

            collectButton.onClick.AddListener(delegate
            {
                achievement.CollectReward();
                // After collecting, the row shows the next level if there is one, or is removed
                // when none remain.
                if (!achievement.NoMoreLevels())
                {
                    RefreshAchievementContainer(achievement);
                }
                else
                {
                    Destroy(achievement.container);
                }

                Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
            }
            );
        }

        var slider = container.transform.Find("Progress").GetComponent<Slider>();
        float progress = achievement.GetProgress();
        slider.value = progress;
        // The end cap is shown only when progress has reached 1.
        container.transform.Find("Progress/Right end").gameObject.SetActive(progress >= 1.0f);
        container.transform.Find("Progress/Fill Area/Description").GetComponent<TextMeshProUGUI>().text = achievement.GetDescriptionOfProgress();
    }

    #endregion // InformationInAchievementContainer

    #region AchievementUnlocked
    private void PlayAchievementUnlockedAnimation()
    {
        // The static flag lets only one popup exist at a time, but the sound plays on every call.
        if (AchievementUnlockedAnimation.isPlaying == false)
        {
            AchievementUnlockedAnimation.isPlaying = true;
            currentAchievementPopup = (GameObject) Instantiate(Resources.Load("Panels/Achievements/Achievement unlocked animation"), achievementUnlockedAnimationContainer.transform);
        }

        Singleton<Sounds>.Instance.PlaySound(SoundName.CongratulationsAndAchievement);
    }

    //Pulse animation
    private void PlayPulseAnimation()
    {
        StartOrStopMenuPulseAnimation(true);
    }

    #endregion

    private void RefreshAchievementContainer(Achievement achievement)
    {
        InformationInAchievementContainer(achievement);
    }
}
