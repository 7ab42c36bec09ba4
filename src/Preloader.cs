/*
 * Waits until the player data singleton exists, then either resumes a returning player or shows
 * the first-launch canvas with guest, game-service and KTPlay sign-in choices. Every sign-in path
 * stores InitLaunchCheck as 1, so later launches skip the canvas. Account sign-ins hand off to
 * PlayFab and end in LoginCallback, while guests and returning players go through LaunchGame.
 * LaunchGame polls every 0.1 s until the cloud data state settles or a retry count runs out, then
 * uses player progress to pick one of three tutorial levels or the menu.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour
{
	public GameObject		initLaunchCanvas;
	public GameObject		fakeLoaderGroup;
    public LevelData        firstLevelData;
    public LevelData        secondLevelData;
    public LevelData        thirdLevelData;
    /// <summary>
    /// Counts LaunchGame retries; each retry waits about 0.1 s, so going past 30 means roughly
    /// three seconds of waiting.
    /// </summary>
    private int loginAttempts;
    /// <summary>
    /// Set to false only when CheckConditions finds InitLaunchCheck already stored; LaunchGame uses
    /// it to choose a threshold and to decide whether the bad-connection prompt appears.
    /// </summary>
    bool isFirstTimer = true;
    /// <summary>
    /// Editable in the inspector; it applies to every player, but only returning players see the
    /// bad-connection prompt when it is passed.
    /// </summary>
    public int slowLoginAttemptThreshold = 30;
    // Start is called before the first frame update
    void Start()
    {
        // CheckConditions reschedules itself every 0.5 s until PlayerDataManager.Instance exists.
        Invoke("CheckConditions", 0.5f);
    }

    void CheckConditions()
    {
        if(PlayerDataManager.Instance)
        {
			// GetInt returns 0 for a missing key, so a fresh install always gets the first-launch
			// canvas.
			if(PlayerPrefs.GetInt("InitLaunchCheck") == 1)
			{
				Debug.Log("Continuing Game");
	            isFirstTimer = false;
				LaunchGame();
				AudioManager.Instance.Play("event:/Stingers/Fanfare");
			}
			else
            {
	            ShowFirstTimeCanvas();
				AudioManager.Instance.Play("event:/Stingers/Fanfare");
			}
			// Returning here stops the rescheduling below once player data is available.
			return;
        }
        Invoke("CheckConditions", 0.5f);
    }

	public void ShowFirstTimeCanvas()
	{
		initLaunchCanvas.SetActive(true);
	}

	public void HideFirstTimeCanvas()
	{
		initLaunchCanvas.SetActive(false);
	}

    //FUNCTIONS

    public void PlayAsGuest()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");
        LaunchGameAsGuest(true);
    }

	/// <summary>
	/// Acts only when action is true; false does nothing.
	/// </summary>
	void LaunchGameAsGuest(bool action)
	{
		if(action)
		{
			HideFirstTimeCanvas();
		    // The flag is stored before LaunchGame, so the next launch resumes directly even if
		    // this one never finishes loading.
		    PlayerPrefs.SetInt("InitLaunchCheck", 1);
		    Debug.Log("Playing as Guest");
		    LaunchGame();
		}
	}

    public void LaunchWithGameService()
    {
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			AudioManager.Instance.Play("event:/UI/Confirm");
			HideFirstTimeCanvas();
			// The busy screen stays up until GameServiceAuthCallback hides it, whatever the
			// authentication outcome.
			BusyScreen.Instance.Show();
			GameServicesManager.Instance.AuthenticateGameService(GameServiceAuthCallback);
		}
		else
		{
			ShowNoInternetPrompt();
		}
    }

    void GameServiceAuthCallback(bool result, string message)
    {
        BusyScreen.Instance.Hide();
        if(result)
        {
            Debug.Log("Game Service auth succeeded");
            PlayFabManager.Instance.SetPreferGameService();
            PlayerPrefs.SetInt("InitLaunchCheck", 1);
            // Social.localUser.id is the PlayFab login identifier; the result arrives in
            // LoginCallback.
            PlayFabManager.Instance.LoginPlayFab(true, Social.localUser.id,LoginType.GameService, LoginCallback );
        }
        else
        {
            Debug.Log("Game Service auth failed. Use alternative");
            // Restores the canvas hidden in LaunchWithGameService so the player can choose another
            // sign-in path.
            ShowFirstTimeCanvas();
            ShowGameServiceFailPrompt();
        }
    }

	public void LaunchKTPlay()
	{
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			// A disabled KTPlay is reported to the player as an unsupported device.
			if(KTPlay.IsEnabled())
			{
				AudioManager.Instance.Play("event:/UI/Confirm");
				KTAccountManager.ShowLoginView(true, HandleKTShowLoginViewDelegate);
			}
			else
			{
				ShowUnsupportedDevicePrompt();
			}
		}
		else
		{
			ShowNoInternetPrompt();
		}
	}

	void HandleKTShowLoginViewDelegate(KTUser user, KTError error)
	{
		// A null error means the KTPlay login view succeeded and user holds the account to log in
		// with.
		if (error == null)
		{
			HideFirstTimeCanvas();
		    PlayerPrefs.SetInt("InitLaunchCheck", 1);
		    Debug.Log("Directly logging into playfab using KTPlay credentials");
            PlayFabManager.Instance.LoginPlayFab(true, user.userId, LoginType.KTPlay, LoginCallback );

		}
		else 
		{
			// A description containing CANCEL, in any letter case, counts as the player closing
			// the view: only a back sound plays. Any other error is shown in a red single-button
			// prompt.
			if (!error.description.ToUpper ().Contains ("CANCEL")) {
				GenericPromptData prompt = new GenericPromptData("Error", error.description, null, null, PopUpColor.RED, ButtonOption.SINGLE, null);
				GenericPromptManager.Instance.ShowGenericPromptMenu(prompt, false);
			} else {
				AudioManager.Instance.Play("event:/UI/Back");
			}
		}
	}

   /// <summary>
   /// isSuccessful is only logged: both outcomes pass Splashscreen to TransitionOut. The
   /// Splashscreen script loads Preloader again, and on that pass InitLaunchCheck is 1, so
   /// CheckConditions goes straight to LaunchGame.
   /// </summary>
   void LoginCallback(bool isSuccessful)
    {
        Debug.Log("LoginCallback: " + isSuccessful.ToString());
        TransitionManager.Instance.TransitionOut("Splashscreen");
    }
	void LaunchGame()
	{
        int loginAttemptThreshold = 30;

        // Proceeds when cloud data has settled, or after the attempt count passes a threshold.
        // Example with both thresholds at 30: retries raise loginAttempts to 31 after about 3.1 s,
        // and the next call proceeds whether or not data has loaded.
        if (isLaunchable ||
            (loginAttempts > loginAttemptThreshold && isFirstTimer) ||
            loginAttempts > slowLoginAttemptThreshold)
        {
            // These notices only inform the player; the launch continues below either way.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                PushNotificationRenderer.Instance.ShowNotification("Playing Offline");
            }
            else if(PlayFabManager.Instance.cloudDataState == CloudDataState.Failed)
            {
                ShowServerFailurePrompt();
            }
            // Only returning players who hit the slow threshold see this prompt; first-time
            // players continue without it.
            if (!isFirstTimer && loginAttempts > slowLoginAttemptThreshold)
            {
                ShowBadConnectionPrompt();
            }
            fakeLoaderGroup.SetActive(false);
            // Progress 0, 1 and 2 select the first, second and third tutorial levels; any other
            // value goes to the menu.
            if(PlayerDataManager.Instance.GetPlayerProgress() == 0)
            {
                GameManager.Instance.SetLevelData(firstLevelData);
                TransitionManager.Instance.TransitionOut("Game");
            }
            else if (PlayerDataManager.Instance.GetPlayerProgress() == 1)
            {
                // Before the second and third levels, the first three slots of the active party
                // are overwritten with fixed entries and saved, so each level starts with a known
                // party.
                CharacterDataManager.Instance.UnlockCommonRareEntitiesInPossession();
                PartyData activeParty = PartyDataManager.Instance.GetActivePartyData();
                activeParty.party0[0] = "Chloe";
                activeParty.party0[1] = "Buddy";
                activeParty.party0[2] = "EMPTYSLOT2";
                PartyDataManager.Instance.SaveNewParty(activeParty);

                GameManager.Instance.SetLevelData(secondLevelData);
                TransitionManager.Instance.TransitionOut("Game");
            }
            else if (PlayerDataManager.Instance.GetPlayerProgress() == 2)
            {
                CharacterDataManager.Instance.UnlockCommonRareEntitiesInPossession();
                PartyData activeParty = PartyDataManager.Instance.GetActivePartyData();
                activeParty.party0[0] = "Chloe";
                activeParty.party0[1] = "Buddy";
                activeParty.party0[2] = "Sparky";
                PartyDataManager.Instance.SaveNewParty(activeParty);

                GameManager.Instance.SetLevelData(thirdLevelData);
                TransitionManager.Instance.TransitionOut("Game");
            }
            else
            {
                TransitionManager.Instance.TransitionOut("Menu");
            }
            
        }
		else
		{
			// Shows the placeholder loader, counts the attempt and calls LaunchGame again after
			// 0.1 s.
			Debug.Log("Retrying to launch game: PlayFab not initialized");
			fakeLoaderGroup.SetActive(true);
            loginAttempts++;
			Invoke("LaunchGame", 0.1f);
		}
	}

    /// <summary>
    /// True once the cloud data state is Done, Failed or Offline, when there is no network, or in
    /// the editor with cloud data turned off; any other state keeps LaunchGame retrying.
    /// </summary>
    bool isLaunchable
    {
        get
        {
            if(PlayFabManager.Instance.cloudDataState == CloudDataState.Done ||
            PlayFabManager.Instance.cloudDataState == CloudDataState.Failed ||
            PlayFabManager.Instance.cloudDataState == CloudDataState.Offline ||
            Application.internetReachability == NetworkReachability.NotReachable ||
            (Application.isEditor && !GameEditorSettings.useCloudDataInEditor))
            {
                return true;
            }
            return false;
        }
    }

    void ShowNoInternetPrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error");
        // Prompt title and body come from PromptsDB rows, using GameManager.language cast to an
        // int as the column index.
        GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex((int)GameManager.language), 
        Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoInternet).GetStringDataByIndex((int)GameManager.language));
        GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
    }

    void ShowUnsupportedDevicePrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error");
        GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex((int)GameManager.language), 
        Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.SomethingWrong).GetStringDataByIndex((int)GameManager.language));
        GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
    }

    void ShowBadConnectionPrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error");
        GenericPromptData data = new GenericPromptData("", Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UnstableConnection).GetStringDataByIndex((int)GameManager.language));
        GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
    }

    void ShowServerFailurePrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error");
        GenericPromptData data = new GenericPromptData("", Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.ServerError).GetStringDataByIndex((int)GameManager.language));
        GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
    }

    void ShowGameServiceFailPrompt()
    {
        AudioManager.Instance.Play("event:/UI/Error");
        string serviceName = "";
        serviceName = "Google";

        // The AuthFail text is a format string, and serviceName fills its placeholder.
        GenericPromptData data = new GenericPromptData(
            Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex((int)GameManager.language),
            string.Format(
                Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.AuthFail).GetStringDataByIndex((int)GameManager.language), serviceName));
        GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
    }
}
