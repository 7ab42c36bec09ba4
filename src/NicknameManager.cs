/*
 * Lets a player logged in to PlayFab edit their display name. SetNickname reverts the field on
 * short, cancelled, unfocused or unchanged input; otherwise it updates the KTPlay profile first
 * when that account is logged in and then PlayFab, or PlayFab alone. The busy screen stays up
 * across both calls until OnUpdateComplete hides it and reports the result.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using KTPlaySDK;

public class NicknameManager : MonoBehaviour {

	public InputField inputField;
	public GameObject inputFieldGroup;

	/// <summary>
	/// False and never assigned in this class, so the KTPlay branch depends only on the KTPlay
	/// login.
	/// </summary>
	bool isEditor = false;

	void OnEnable(){
		PreRenderName();
	}

	void PreRenderName(){
		if(PlayFabManager.loggedIn){
			inputField.text = PlayFabManager.Instance.displayName;
			inputFieldGroup.SetActive(true);
		}else{
			inputFieldGroup.SetActive(false);
		}
	}

	public void SetNickname(){
		// Names under two characters, e.g. a single letter, restore the current display name.
		if(inputField.text.Length < 2){
			inputField.text = PlayFabManager.Instance.displayName;
			return;
		}else if(inputField.wasCanceled || !inputField.isFocused || inputField.text == PlayFabManager.Instance.displayName){
			inputField.text = PlayFabManager.Instance.displayName;
			return;
		}else{
			//Update KT and Playfab
			if(!isEditor && KTAccountManager.isLoggedIn()){
				BusyScreen.Instance.Show();
				KTAccountManager.UpdateProfile(
					inputField.text,
					null,
					KTAgeRange.SENSITIVE,
					delegate(bool isSuccess, KTUser user, KTError error) {
						if(isSuccess){
							//Update playfab
							UpdateOnPlayFab();
						}else{
							// A failed KTPlay update hides the busy screen with no prompt and
							// skips PlayFab.
							BusyScreen.Instance.Hide();
						}
					});
			}else if(PlayFabManager.loggedIn){
				BusyScreen.Instance.Show();
				UpdateOnPlayFab();
			}else{
				GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language), "You need to be online to update your nickname", null, null, PopUpColor.RED, ButtonOption.SINGLE));
			}
		}
	}

	void UpdateOnPlayFab(){
		PlayFabManager.Instance.UpdatePlayFabDisplayName(inputField.text, OnUpdateComplete);
	}

	void OnUpdateComplete(bool success){
		BusyScreen.Instance.Hide();
		if(success){
			GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.Awesome).GetStringDataByIndex(GameManager.language), "Your nickname was updated", null, null, PopUpColor.TEAL, ButtonOption.SINGLE));
		}else{
			GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language), "Could not update nickname. Try again later", null, null, PopUpColor.RED, ButtonOption.SINGLE));
		}
	}
}
