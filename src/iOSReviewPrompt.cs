/*
 * Saves the first launch time in PlayerPrefs, then starts a coroutine on launches an even,
 * positive number of whole days later.
 */
using System;
using System.Collections;
using UnityEngine;

public class iOSReviewPrompt : MonoBehaviour
{
    private const string HasShownReviewPromptKey = "iOSReviewPrompt.StartedShowingISODate";

    [SerializeField]
    [Tooltip("Delay before showing the review prompt. Avoid showing the prompt immediately so that users are more engaged when it pops up.")]
    private uint ShowReviewPromptAfterSeconds = 120;

    private void Start()
    {
        var daysSinceStartedShowingPrompt = GetDaysSinceStartedShowingPrompt();
        // Day 0 never qualifies, so the first launch is skipped; 4 days later 4 % 2 == 0 starts
        // it, 3 days later does not.
        if (daysSinceStartedShowingPrompt > 0 && daysSinceStartedShowingPrompt % 2 == 0)
        {
            StartCoroutine(ShowiOSReviewPrompt(ShowReviewPromptAfterSeconds));
        }
    }

    private IEnumerator ShowiOSReviewPrompt(uint delayInSeconds)
    {
        yield return null;
    }

    private int GetDaysSinceStartedShowingPrompt()
    {
        string startedShowingISODate;
        if (PlayerPrefs.HasKey(HasShownReviewPromptKey))
        {
            startedShowingISODate = PlayerPrefs.GetString(HasShownReviewPromptKey);
        }
        else
        {
            // On first run, stores the current time in round-trip format, so this call returns 0.
            startedShowingISODate = DateTime.UtcNow.ToString("o");
            PlayerPrefs.SetString(HasShownReviewPromptKey, startedShowingISODate);

            PlayerPrefs.Save();
        }

        if (!DateTime.TryParse(startedShowingISODate, out var startedShowingDate))
        {
            // An unparsable stored value counts as day 0, which Start ignores.
            return 0;
        }

        return (DateTime.UtcNow - startedShowingDate).Days;
    }
}
