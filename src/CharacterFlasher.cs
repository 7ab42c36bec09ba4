/*
 * Briefly shows a set of flash objects to make a character blink when hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterFlasher : MonoBehaviour {

	public GameObject[] flashObjects;

	public void Flash()
	{
		// A new flash cancels one still running.
		StopAllCoroutines();

		if(gameObject.activeInHierarchy)
    		StartCoroutine("FlashRoutine");
	}

	/// <summary>
	/// The objects are hidden, then shown after one frame for 0.02 s, then hidden again.
	/// </summary>
	IEnumerator FlashRoutine()
	{
		ToggleFlash(false);
		yield return null;
		ToggleFlash(true);
		yield return new WaitForSeconds(0.02f);
		ToggleFlash(false);
		StopAllCoroutines();
	}

	public void ToggleFlash(bool isVisible)
	{
		for (int i = 0; i < flashObjects.Length; i++)
		{
			if (flashObjects[i])
				flashObjects[i].SetActive(isVisible);
			else
				Debug.LogError("Some flash objects not assigned");	
		}
	}

}
