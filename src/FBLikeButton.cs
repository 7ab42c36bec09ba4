/*
 * Shows a free-crystal badge until the hasVisitedFacebook flag is set, then pays a one-time
 * crystal reward. GoToWebURL opens the link and, on a first visit, sets waitingForFocus; the
 * reward is paid in OnApplicationFocus when the app regains focus with that flag set and the visit
 * not yet saved.
 */
using System.Collections.Generic;
using Google2u;
using UnityEngine;

public class FBLikeButton : ButtonBehaviour {

	public GameObject freeCrystalIcon;
	bool waitingForFocus = false;

	void OnEnable(){
		ToggleCrystal();
	}

	public void GoToWebURL(string url)
	{
		if(Application.internetReachability != NetworkReachability.NotReachable){
			PlayConfirmSFX();

			// Only a first visit arms the reward, so later visits pay nothing.
			if(!PlayerDataManager.Instance.hasVisitedFacebook){
				waitingForFocus = true;
			}
			
			Application.OpenURL(url);
		}else{
			AudioManager.Instance.Play(AUDIO.SFX.Error);
			GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData("", PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoInternet).GetStringDataByIndex(GameManager.language

			), null, null, PopUpColor.RED, ButtonOption.SINGLE));
		}
	}

	void ToggleCrystal(){
		if(!PlayerDataManager.Instance.hasVisitedFacebook){
			freeCrystalIcon.SetActive(true);
		}else{
			freeCrystalIcon.SetActive(false);
		}
	}

	void OnApplicationFocus(bool hasFocus){
		if(hasFocus){
			if(waitingForFocus){
				if(!PlayerDataManager.Instance.hasVisitedFacebook){
					// Saving the visit before paying keeps a second focus event from paying again.
					PlayerDataManager.Instance.SaveFacebookVisit();
					waitingForFocus = false;
					freeCrystalIcon.SetActive(false);

					List<Reward> rewards = new List<Reward>();
					rewards.Add(new Reward(RewardType.CRYSTAL, GameSettings.facebookVisitCrystals));

					RewardManager.Instance.InitializeAndSaveRewards(rewards, Rarity.COMMON, true);
					RewardManager.Instance.ShowRewardMenu(true);
				}
			}
		}
	}
}
