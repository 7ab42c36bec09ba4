/*
 * Drives the main-hub special event button. InitializeButton picks the banner from the event name,
 * then sets the labels, flash, material and interactivity from SpecialEventManager's State;
 * SpecialEventAccessManager re-runs it. When pressed while the app is outdated, the button shows
 * an update prompt. Otherwise it shows a busy screen, requests all event content, and routes to
 * the event menu, the event shop or the leaderboard according to the event type and state. A
 * failed content request hides the busy screen and reports a return to the main hub.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SpecialEventButton : ButtonBehaviour
{
    //Private
    string currentEvent = string.Empty;

    //Inspector
    [SerializeField] private Text titleLabel;
    [SerializeField] private Text statusLabel;
    [SerializeField] private Image banner;
    [SerializeField] private Image flasher;
    [SerializeField] private Material grayScaleMat;

    public void InitializeButton()
    {
        //set banner
        if (!string.IsNullOrEmpty(SpecialEventManager.Instance.eventData.eventName))
        {
            // The banner is reloaded only when the event name changes, so repeated refreshes skip
            // the Resources lookups.
            if (SpecialEventManager.Instance.eventData.eventName != currentEvent)
            {
                Sprite _sprite = Resources.Load<Sprite>(string.Format("SpecialEventsBanner/{0}", SpecialEventManager.Instance.eventData.eventName));
                // Falls back to the Story banner when no sprite exists under the event's name; the
                // flasher mirrors whichever banner was chosen.
                banner.sprite = _sprite ? _sprite : Resources.Load<Sprite>("SpecialEventsBanner/Story");
                flasher.sprite = banner.sprite;
            }

            currentEvent = SpecialEventManager.Instance.eventData.eventName;
        }
        else
        {
            //default
            banner.sprite = Resources.Load<Sprite>("SpecialEventsBanner/Story");
            // With no event name the banner shows the Story default, and the cached name is
            // cleared so the next named event reloads its banner.
            currentEvent = string.Empty;
        }

        //set ui
        if (!button)
        {
            // button is inherited from ButtonBehaviour and is fetched from this GameObject the
            // first time it is missing.
            button = GetComponent<Button>();
        }
        
        // Active, Outdated and PostGame keep the button clickable with its flash shown; Inactive
        // and Offline disable it and switch the banner to the grayscale material. Only Offline
        // sets a title.
        switch (SpecialEventManager.Instance.State)
        {
            case SpecialEventStatus.Active:
                titleLabel.text = string.Empty;
                // Status texts are UIDB rows read in GameManager.language and upper-cased.
                statusLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Online).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(true);
                banner.material = banner.defaultMaterial;
                button.interactable = true;
                banner.color = Color.white;
                break;
            case SpecialEventStatus.Outdated:
                titleLabel.text = string.Empty;
                statusLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.UpdateNow).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(true);
                button.interactable = true;
                banner.material = banner.defaultMaterial;
                // Outdated dims the banner with a gray tint but stays interactable, so a press
                // reaches the update prompt in ShowSpecialEventMenu.
                banner.color = new Color(0.8f, 0.8f, 0.8f, 1f);
                break;
            case SpecialEventStatus.PostGame:
                titleLabel.text = string.Empty;
                statusLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.EventEnded).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(true);
                button.interactable = true;
                banner.material = banner.defaultMaterial;
                banner.color = Color.white;
                break;
            case SpecialEventStatus.Inactive:
                titleLabel.text = string.Empty;
                statusLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.NextEvent).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(false);
                button.interactable = false;
                banner.material = grayScaleMat;
                banner.color = Color.white;
                break;
            case SpecialEventStatus.Offline:
                titleLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.SpecialEvent).GetStringDataByIndex(GameManager.language).ToUpper();
                statusLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.InternetOffline).GetStringDataByIndex(GameManager.language).ToUpper();
                buttonFlash.SetActive(false);
                button.interactable = false;
                banner.material = grayScaleMat;
                banner.color = Color.white;
                break;
        }
    }

    public void ShowSpecialEventMenu()
    {
        // An outdated app stops here with the update prompt instead of fetching content.
        if (SpecialEventManager.Instance.State == SpecialEventStatus.Outdated)
        {
            Debug.LogWarning("Event not available. This shouldn't even show");
            ShowErrorPrompt();
            return;
        }

        // OnContentRetrieved hides this screen on failure and for loot farming events.
        BusyScreen.Instance.Show();
        SpecialEventManager.Instance.GetAllEventContent(OnContentRetrieved);
    }

    private void OnContentRetrieved(bool isSuccessful)
    {
        if (isSuccessful)
        {
            switch (SpecialEventManager.Instance.eventData.eventType)
            {
                case SpecialEventType.LootFarming:
                    BusyScreen.Instance.Hide();

                    // Loot farming opens the event menu while the event is Active and the shop
                    // once it is PostGame; other states do nothing further.
                    switch (SpecialEventManager.Instance.State)
                    {
                        case SpecialEventStatus.Active:
                            SpecialEventMenuManager.Instance.InitializeMenu();
                            break;
                        case SpecialEventStatus.PostGame:
                            MenuEventManager.Instance.ShowMenu("EventShopMenu");
                            break;
                    }

                    break;
                case SpecialEventType.CompetitiveLeaderboard:
                    // Leaderboard events hand off to LeaderboardManager without hiding the busy
                    // screen here.
                    LeaderboardManager.Instance.StartRequestLeaderboard();
                    break;

                    default:
                    Debug.Log("<color=yellow>UNDEFINED CASE</color>");
                    break;
            }
        }
        else
        {
            BusyScreen.Instance.Hide();
            // On failure the player is reported as returning to the main hub.
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);
        }
    }

    private void ShowErrorPrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error", 0f, default(Vector3));

        string msg = Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UpdateApp).GetStringDataByIndex(GameManager.language);
        // The localized text stores line breaks as a literal backslash-n pair, which is turned
        // into real newlines here.
        msg = msg.Replace("\\n", System.Environment.NewLine);
        // A teal two-option prompt titled with the UhOh row; PromptCallback receives the player's
        // choice.
        GenericPromptData _data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
            msg,
            null,
            null,
            PopUpColor.TEAL,
            ButtonOption.DOUBLE,
            PromptCallback);
        GenericPromptManager.Instance.ShowGenericPromptMenu(_data, false);
    }

    private void PromptCallback(bool result)
    {
        // Either answer returns to the main hub; only a positive result opens the store URL held
        // in GameSettings.
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);
        if (result)
        {
            Application.OpenURL(GameSettings.googleStorePage);
        }
    }
}
