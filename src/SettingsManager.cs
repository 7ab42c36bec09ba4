/*
 * Backs the settings menu: music and sound toggles with slash icons, a 60/30 FPS power-save
 * toggle, a nickname update, and a close that prompts for a restart when LanguageToggler shows a
 * language change. Settings come from PlayerPrefs, where a missing key reads as 0.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using KTPlaySDK;

public class SettingsManager : MonoBehaviour {

	public GameObject bgmSlash;
	public GameObject sfxSlash;
	public Image batteryImage;
	public Text fpsLabel;
	public GameObject restorePurchaseRoot;

	public SpriteAtlas settingsAtlas;

	public LanguageToggler languageToggler;
	
	void OnEnable(){
		// Only switches slashes on; a nonzero pref leaves each slash as it already is.
		if(PlayerPrefs.GetInt("BGM") == 0){
			bgmSlash.SetActive(true);
		}

		if(PlayerPrefs.GetInt("SFX") == 0){
			sfxSlash.SetActive(true);
		}

		InitializePowerSave();

		ToggleRestorePurchaseOption();
	}

	public void ToggleMusic(){
		bool isToggled = AudioManager.Instance.ToggleBGM();
		
		// A false return means the channel is now off, so the slash shows.
		bgmSlash.SetActive(!isToggled);
	}

	public void ToggleSound(){
		bool isToggled = AudioManager.Instance.ToggleSFX();

		sfxSlash.SetActive(!isToggled);
	}

	void InitializePowerSave(){
		//Power Saver
		if(PlayerPrefs.GetInt("PowerSaveMode") == 0){			
			batteryImage.sprite = settingsAtlas.GetSprite("HalfBattery");
			fpsLabel.text = 60.ToString() + System.Environment.NewLine + "FPS";
		}else{
			batteryImage.sprite = settingsAtlas.GetSprite("FullBattery");
			fpsLabel.text = 30.ToString() + System.Environment.NewLine + "FPS";
		}
	}

	public void TogglePowerSave(){
		// An odd PowerSaveMode selects 60 FPS and an even one 30, e.g. 0 gives (0+1)%2 = 1 and 30
		// FPS. This method only reads the pref, so alternating depends on it changing between
		// calls.
		if((PlayerPrefs.GetInt("PowerSaveMode") + 1) % 2 == 0){
			GameSettings.Instance.SetFrameRate(60);
			batteryImage.sprite = settingsAtlas.GetSprite("HalfBattery");
			fpsLabel.text = 60.ToString() + System.Environment.NewLine + "FPS";
		}else{
			GameSettings.Instance.SetFrameRate(30);
			batteryImage.sprite = settingsAtlas.GetSprite("FullBattery");
			fpsLabel.text = 30.ToString() + System.Environment.NewLine + "FPS";
		}
	}

	public void ShowBusyScreen(){
		BusyScreen.Instance.Show();
	}

	void ToggleRestorePurchaseOption(){
		restorePurchaseRoot.SetActive(false);
	}

	public void UpdateNickname(string newName){
		if(Application.internetReachability != NetworkReachability.NotReachable){
			// Both branches make the same call, so the name is sent whenever online and logged in
			// to PlayFab.
			if(KTAccountManager.isLoggedIn() && PlayFabManager.loggedIn){
				PlayFabManager.Instance.UpdatePlayFabDisplayName(newName);
			}else if(PlayFabManager.loggedIn){
				PlayFabManager.Instance.UpdatePlayFabDisplayName(newName);
			}
		}
	}

	public void CloseSettingsMenu(){
		// curLanguage is the language when the toggler was last enabled; any difference shows a
		// prompt whose callback restarts at the Splashscreen whatever the answer.
		if(GameManager.language != languageToggler.curLanguage){
			GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData("", PromptsDB.Instance.GetRow(PromptsDB.rowIds.TranslationUpdate).GetStringDataByIndex(GameManager.language), null, null, PopUpColor.TEAL, ButtonOption.SINGLE, RestartGame));
		}else{
			AudioManager.Instance.Play(AUDIO.SFX.Back);
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewMainHub);
			MenuEventManager.Instance.HideMenu("SettingsMenu");
		}
	}

	void RestartGame(bool choice){
		AudioManager.Instance.Play(AUDIO.SFX.Back);
		TransitionManager.Instance.TransitionOut("Splashscreen");
	}
}
