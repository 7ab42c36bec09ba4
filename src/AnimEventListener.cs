/*
 * Lets animation events play a named sound through the audio manager.
 */
using UnityEngine;

public class AnimEventListener : MonoBehaviour {

	public void PlaySFX(string sfxEvent)
	{
		AudioManager.Instance.Play(sfxEvent, 0);
	}
}
