/*
 * Keeps the tutorial's state for the dialog scripts (DialogMenu's !=RelayTutorialManager,
 * !=AdvanceTutorialManager and !=EndTutorialManager commands, and its skip button). The state
 * lives in PlayerPrefs, so it lasts across launches and a game reset (PlayerPrefs.DeleteAll)
 * starts the tutorial over: "TutorialState" 0 = running (the default), 1 = skipped by the player,
 * 2 = completed; "TutorialStep" counts the steps the dialogs advanced.
 */
using UnityEngine;

public static class TutorialManager
{
    private const string StateKey = "TutorialState";
    private const string StepKey = "TutorialStep";

    private const int Running = 0;
    private const int Skipped = 1;
    private const int Completed = 2;

    public static int currentStep { get { return PlayerPrefs.GetInt(StepKey); } }

    /// <summary>
    /// True while the tutorial should go on: neither skipped nor completed.
    /// </summary>
    public static bool ShowTutorial()
    {
        return PlayerPrefs.GetInt(StateKey) == Running;
    }

    public static void AdvanceTutorial()
    {
        PlayerPrefs.SetInt(StepKey, currentStep + 1);
    }

    public static void SkipTutorial()
    {
        if (ShowTutorial())
        {
            PlayerPrefs.SetInt(StateKey, Skipped);
        }
    }

    public static void CompleteTutorial()
    {
        PlayerPrefs.SetInt(StateKey, Completed);
    }
}
