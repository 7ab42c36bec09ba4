/*
 * Opens a KTPlay community topic by deep link when the device is online and KTPlay is enabled;
 * otherwise it plays the error sound and shows the no-internet prompt.
 */
using Google2u;
using UnityEngine;
using KTPlaySDK;

public class KTPlayTopicLoader : ButtonBehaviour {

	public void LoadTopic(string topicID){
		if(Application.internetReachability != NetworkReachability.NotReachable
			&& KTPlay.IsEnabled()
		   ){
			PlayConfirmSFX();
			KTPlay.OpenDeepLink("ktplay://topic?topic_id=" + topicID);
		}else{
			AudioManager.Instance.Play(AUDIO.SFX.Error);
			GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language), PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoInternet).GetStringDataByIndex(GameManager.language), null, null, PopUpColor.RED, ButtonOption.SINGLE));
		}
	}
}
