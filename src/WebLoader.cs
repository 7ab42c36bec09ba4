/*
 * Plays the confirm sound and opens the URL with no connectivity check.
 */
using UnityEngine;

public class WebLoader : ButtonBehaviour {

	public void GoToWebURL(string url)
	{		
		PlayConfirmSFX();
		Application.OpenURL(url);
	}
}
