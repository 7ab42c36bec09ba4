/*
 * Shows one config-chosen special offer with a countdown refreshed every second, or hides the
 * group, each time the game config update event fires; the subscription follows enable and
 * disable.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SpecialOfferManager : MonoBehaviour {

	public GameObject specialOfferGroup;
	public GameObject[] specialOffers;
	public Text timerLabel;

	private WaitForSeconds delay = new WaitForSeconds(1f);

	private void OnEnable () {
		GameConfig.OnGameConfigUpdate += RefreshSpecialOffer;
	}

	private void OnDisable () {
		GameConfig.OnGameConfigUpdate -= RefreshSpecialOffer;
	}

	private void OnDestroy () {
		GameConfig.OnGameConfigUpdate -= RefreshSpecialOffer;
	}

	private void RefreshSpecialOffer () {
		// Requires player progress above 4, a nonzero offer index, and no recorded purchase.
		if (PlayerDataManager.Instance.GetPlayerProgress() > 4 && GameConfig.Instance.specialOffer != 0 && GameConfig.Instance.specialOfferPurchased == 0) {
			ShowSpecialOffer();
		}
		else {
			HideSpecialOffer();
		}
	}

	private void ShowSpecialOffer () {
		this.specialOfferGroup.SetActive(true);
		for (int i = 0; i < specialOffers.Length; i++) {
			if (specialOffers[i] != null) {
				specialOffers[i].SetActive(false);
			}
		}
		// The config value indexes the array directly, so entry 0 is never shown.
		specialOffers[GameConfig.Instance.specialOffer].SetActive(true);
		StartCoroutine(TimerRoutine());
	}

	private void HideSpecialOffer () {
		this.specialOfferGroup.SetActive(false);
		for (int i = 0; i < specialOffers.Length; i++) {
			if (specialOffers[i] != null) {
				specialOffers[i].SetActive(false);
			}
		}
		StopAllCoroutines();
	}

	private IEnumerator TimerRoutine () {
		// The offer lasts three days from the configured start date string.
		var endDate = DateTime.Parse(GameConfig.Instance.specialOfferStartDate) + TimeSpan.FromDays(3);
		var timerString = Google2u.UIDB.Instance.GetRow (Google2u.UIDB.rowIds.SpecialOfferTime).GetStringDataByIndex (GameManager.language);
		for (;;) {
			var timeRemaining = endDate - UnbiasedTime.Instance.Now();
			timerLabel.text = string.Format(timerString, timeRemaining.Days, timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds);
			yield return delay;
			// The check runs after the wait, so the last value stays shown until HideSpecialOffer
			// stops this coroutine.
			if (timeRemaining.TotalSeconds <= 0){
				HideSpecialOffer();
			}
		}
	}
}
