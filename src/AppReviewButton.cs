/*
 * Asks AppReviewer for an app review when the device has a network; offline it shows a localized
 * no-internet prompt with an uppercased title instead.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class AppReviewButton : ButtonBehaviour {

	public void RequestReview(){
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			AppReviewer.RequestReview();
		} else {
			GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language).ToUpper(), PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoInternet).GetStringDataByIndex(GameManager.language), null, null, PopUpColor.VIOLET,ButtonOption.SINGLE));
		}
	}		
	
}
