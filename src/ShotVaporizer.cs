/*
 * Offers a vaporize option a set time after a shot is fired. A shot comes either from
 * PlayerController.OnFire or from an OnPlayerFired action whose first parameter names a ColorType.
 * Either way it records the shot colour and restarts a timer, and after timeUntilOptionShows
 * seconds the option panel replaces the hero card panel. VaporizeShots pops a coloured ring at
 * each collected action and vaporizes it, while OnEndTurn cancels the timer, hides the option and
 * drops the collected actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class ShotVaporizer : MonoBehaviour {

	public float timeUntilOptionShows = 2.0f;
	public GameObject shotVaporizerRoot;
	public Transform ringPopEffect;

	List<CharacterAction> vaporizableActions = new List<CharacterAction>();
	float time;
	ColorType colorType;

    public GameObject heroCardPanel;
	#region Instance
	public static ShotVaporizer Instance {
		get { return _instance; }
	}
	static ShotVaporizer _instance;
	#endregion

	#region Unity Functions
	void Awake () {
		if (_instance == null) _instance = this;
		if (_instance != this) Destroy(gameObject);
	}
	void OnEnable () {
		PlayerController.OnFire += OnShotFired;
		PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
		CombatManager.OnEndTurn += OnEndTurn;
	}
	void OnDisable () {
		PlayerController.OnFire -= OnShotFired;
		PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
		CombatManager.OnEndTurn -= OnEndTurn;
	}
	#endregion

	#region Action Event Handling
	void HandlePlayerAction (PlayerAction action, string[] param) {
		// The first parameter must be a ColorType member name; Enum.Parse throws on any other
		// string.
		if (action == PlayerAction.OnPlayerFired) OnShotFired((ColorType)System.Enum.Parse(typeof(ColorType), param[0]));
	}
	#endregion

	#region Delegate Functions
	// this function is for ABILITY SHOT
	void OnShotFired (CombatCharacter _warPod) {
		colorType = _warPod.combatData.colorType;

		// Stopping all coroutines first means a new shot restarts the countdown from 0 instead of
		// running two timers.
		StopAllCoroutines();
		StartCoroutine(CountTimeRoutine());
	}
	void OnShotFired (ColorType shotColorType) {
		colorType = shotColorType;

		StopAllCoroutines();
		StartCoroutine(CountTimeRoutine());
	}
	void OnEndTurn () {
		StopAllCoroutines();
		HideShotVaporizerOption();
		// A fresh list is assigned so actions from the finished turn can no longer be vaporized.
		vaporizableActions = new List<CharacterAction>();
	}
	#endregion

	#region Routines
	/// <summary>
	/// Adds frame time until timeUntilOptionShows is reached, then shows the option; with the
	/// default 2 seconds at 60 fps that is about 120 frames. The StopAllCoroutines call means the
	/// routine does not resume after that frame's yield.
	/// </summary>
	IEnumerator CountTimeRoutine () {
		time = 0;
		while (true) {
			if (time < timeUntilOptionShows) time += Time.deltaTime;
			else {
				ShowShotVaporizerOption();
				StopAllCoroutines();
			}
			yield return null;
		}
	}
	#endregion


	public void AddVaporizableAction (CharacterAction v) {
		vaporizableActions.Add(v);
	}
	public void ShowShotVaporizerOption () {
		heroCardPanel.SetActive(false);
		shotVaporizerRoot.SetActive(true);
	}
	public void HideShotVaporizerOption () {
		heroCardPanel.SetActive(true);
		shotVaporizerRoot.SetActive(false);
	}
	public void VaporizeShots () {
		AudioManager.Instance.Play("event:/Combat/Vaporize", 0.3f);
		// Null entries, such as destroyed actions, are skipped; the list is kept until the next
		// OnEndTurn.
		for(int i = 0; i < vaporizableActions.Count; i++){
			if(vaporizableActions[i] != null){
				PoolManager.Pools["Effects"].Spawn(ringPopEffect, vaporizableActions[i].transform.position, Quaternion.identity).GetComponent<RingPop>().InitializeColor(colorType);
				vaporizableActions[i].Vaporize();
			}
		}
		shotVaporizerRoot.SetActive(false);
	}
}
