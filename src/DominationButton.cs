/*
 * Drives the domination menu button. Its labels come from the localized UI table, and its status
 * text, flash, tint, material and clickability follow the event manager's state each time
 * InitializeButton runs. Pressing it either shows an update prompt for an outdated app or fetches
 * the event content and, on success, starts the leaderboard request. A failed fetch hides the busy
 * screen and reports a return to the main hub.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Google2u;

//Child Class of Button Behaviour
public class DominationButton : ButtonBehaviour {
    [SerializeField]
    private Text titleLabel;

    [SerializeField]
    private Text subTitleLabel;

    [SerializeField]
    private Text statusLabel;

    [SerializeField]
    private Image banner;

    [SerializeField]
    private Material grayScaleMat;

    private void OnEnable()
    {
        // Title and subtitle are set on every enable, so they follow the current language.
        titleLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Domination).GetStringDataByIndex(GameManager.language).ToUpper();
        subTitleLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.EndlessMode).GetStringDataByIndex(GameManager.language).ToUpper();
    }

    public void InitializeButton()
    {
        // The Button reference is taken from this object if it is not yet set, since the access
        // manager's repeating call can reach this method first.
        if (!button)
            button = GetComponent<Button>();

        switch (DominationEventManager.Instance.state)
        {
            // Active, Outdated and PostGame all leave the button clickable with the flash on.
            // Outdated differs from Active only by its update text and a light gray tint of 0.8.
            case DominationStatus.Active:
                statusLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Online).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(true);
                banner.material = banner.defaultMaterial;
                button.interactable = true;
                banner.color = Color.white;
                break;
            case DominationStatus.Outdated:
                statusLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.UpdateNow).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(true);
                button.interactable = true;
                banner.material = banner.defaultMaterial;
                banner.color = new Color(.8f, .8f, .8f, 1f);
                break;
            case DominationStatus.PostGame:
                statusLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.EventEnded).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(true);
                button.interactable = true;
                banner.material = banner.defaultMaterial;
                banner.color = Color.white;
                break;
            // Inactive, NotEligible and NoInternet disable the button, hide the flash and swap the
            // banner to the grayscale material, while the clickable states restore the default
            // material.
            case DominationStatus.Inactive:
                statusLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.EventEnded).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(false);
                button.interactable = false;
                banner.material = grayScaleMat;
                banner.color = Color.white;
                break;
            case DominationStatus.NotEligible:
                string levelReq = UIDB.Instance.GetRow(UIDB.rowIds.LevelRequired).GetStringDataByIndex(GameManager.language).ToUpper();
                // The localized text is a format string whose slot 0 receives the required level,
                // so a requirement of 10 puts 10 into that slot.
                statusLabel.text = string.Format(levelReq, GameSettings.allowDominationAtLevel);
                buttonFlash.SetActive(false);
                button.interactable = false;
                banner.material = grayScaleMat;
                banner.color = Color.white;
                break;
            case DominationStatus.NoInternet:
                statusLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.InternetOffline).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(false);
                button.interactable = false;
                banner.material = grayScaleMat;
                banner.color = Color.white;
                break;
            // Any other state leaves the button as it was.
            default:
                break;
        }
    }

    public void ShowSpecialEventMenu() 
    {
        // An outdated app gets the update prompt instead of loading event content.
        if(DominationEventManager.Instance.state == DominationStatus.Outdated)
        {
            Debug.LogWarning("Event not available. This shouldn't even show");
            ShowErrorPrompt();
            return;
        }

        //Retrieve Leaderboard, Paradigm Data, and EventLevel Content
        BusyScreen.Instance.Show();
        DominationEventManager.Instance.GetAllEventContent(OnContentRetrieved);
    }

    private void OnContentRetrieved(bool isSuccessful)
    {
        if(isSuccessful)
            LeaderboardManager.Instance.StartRequestLeaderboard();
        else
        {
            // Failure hides the busy screen and reports the main hub view.
            BusyScreen.Instance.Hide();
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);
        }
    }

    void ShowErrorPrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error");
        string message = Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UpdateApp).GetStringDataByIndex(GameManager.language);
        // The prompt table stores line breaks as a literal backslash-n, which is turned into real
        // newlines here.
        message = message.Replace("\\n", System.Environment.NewLine);

        // Two-button prompt whose answer is passed to OpenStorePage.
        GenericPromptData promptData = new GenericPromptData
        (
            Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
            message,
            null,
            null,
            PopUpColor.TEAL,
            ButtonOption.DOUBLE,
            OpenStorePage
        );

        GenericPromptManager.Instance.ShowGenericPromptMenu(promptData, false);
    }

    void OpenStorePage(bool result)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);
        // Either answer reports the main hub view, but only a positive answer opens the store
        // page.
        if (result)
            Application.OpenURL(GameSettings.googleStorePage);
    }
}
