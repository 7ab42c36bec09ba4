/*
 * Polls PlayFab title data for a seasonal event and broadcasts whether it should be on through two
 * static events. The first instance is kept; polling runs on PlayFab login and, after the menu
 * scene loads, repeats every ten minutes. Each check parses the JSON into eventData, applies a
 * preview override when both GameSettings flags are set, and ends in Active, Inactive or Outdated,
 * the last when the app's major.minor version is below the event's minimum.
 */
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine;

public class SeasonalEventManager : MonoBehaviour {

	[SerializeField]
	SeasonalEventData _eventData;

	[SerializeField]
	SeasonalEventStatus _state = SeasonalEventStatus.Inactive;

	public delegate void EventStateDelegate(params string[] param);
	public static event EventStateDelegate OnEnableEvent;
	public static event EventStateDelegate OnDisableEvent;

	public SeasonalEventData eventData{
		get{
			return _eventData;
		}
	}

	public SeasonalEventStatus state{
		get{
			return _state;
		}
	}

	static SeasonalEventManager _instance;
	public static SeasonalEventManager Instance{
		get{
			return _instance;
		}
	}

	void Awake(){
		if(_instance == null){
			_instance = this;
		}
		
		if(_instance != this){
			Destroy(this.gameObject);
		}
	}

	void OnEnable(){
		PlayFabManager.OnPlayerLoggedIn += CheckEventState;

		PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
	}

	void OnDisable(){
		PlayFabManager.OnPlayerLoggedIn -= CheckEventState;

		PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
	}

	void HandlePlayerAction(PlayerAction action, string[] param){
		if(action == PlayerAction.OnLoadedMenuScene){
			// Cancelling first keeps repeated menu loads from stacking several ten-minute repeats.
			CancelInvoke("CheckEventState");
			InvokeRepeating("CheckEventState", 0.1f, 600f);	//10 minutes
		}
	}

	bool isPlayerEligible(){
		if(Application.internetReachability == NetworkReachability.NotReachable){
			return false;
		}	
		if(!PlayFabManager.loggedIn){
			return false;
		}	
		return true;
	}

	public void CheckEventState(){
		// Offline or logged-out calls do nothing and leave the state unchanged, as do request
		// errors, which are only logged.
		if(isPlayerEligible()){
			PlayFabClientAPI.GetTitleData(new GetTitleDataRequest { Keys = new List<string>(1) { "SeasonalEventData" } },
				result =>{
					string eventJson;
					result.Data.TryGetValue("SeasonalEventData", out eventJson);
					Debug.Log("Checking EventKey Validity: " + eventJson);

					//Toggle Event Off
					if(eventJson == null){
						_state = SeasonalEventStatus.Inactive;
						
						DisableEvent();
						return;
					}

					_eventData = JsonUtility.FromJson<SeasonalEventData>(eventJson);

					bool forceSeasonalEvent = false;

					if(GameSettings.forceEventOn && GameSettings.enableSeasonalPreview){
						forceSeasonalEvent = true;
						_eventData.eventFolder = GameEditorSettings.testSeasonalEventName;
						_eventData.eventMode = GameSettings.testEventMode;
					}

					if(_eventData.eventActive || forceSeasonalEvent){
						if(isAppOutDated(_eventData.minAppVersion)){
							DisableEvent();

							// DisableEvent sets Inactive, so Outdated is assigned after it to be
							// the final state.
							_state = SeasonalEventStatus.Outdated;
						}else{
							EnableEvent();
						}
					}else{
						_state = SeasonalEventStatus.Inactive;
						
						DisableEvent();
					}

				},
				error => { Debug.Log(error.ErrorMessage);});
		}
	}

	/// <summary>
	/// Compares only major and minor; both strings need a dot and numeric parts, as Substring and
	/// int.Parse run unchecked. E.g. app 1.4.2 against minimum 1.5: majors equal, minor 4 &lt; 5,
	/// so outdated; app 2.0 against 1.9 returns false at the major check.
	/// </summary>
	bool isAppOutDated(string minAppVersion){
		string appVersion = Application.version;
		string appVersionMajor = appVersion.Substring(0, appVersion.IndexOf("."));
		appVersion = appVersion.Substring(appVersion.IndexOf(".") + 1);
		string appVersionMinor = appVersion.IndexOf(".") >= 0 ? appVersion.Substring(0, appVersion.IndexOf(".")) : appVersion;
		appVersion = appVersion.Substring(appVersion.IndexOf(".") + 1);

		string minVersion = minAppVersion;
		string minVersionMajor = minVersion.Substring(0, minVersion.IndexOf("."));
		minVersion = minVersion.Substring(minVersion.IndexOf(".") + 1);
		string minVersionMinor = minVersion.IndexOf(".") >= 0 ? minVersion.Substring(0, minVersion.IndexOf(".")) : minVersion;
		minVersion = minVersion.Substring(minVersion.IndexOf(".") + 1);

		//Compare Major version
		if(int.Parse(appVersionMajor) > int.Parse(minVersionMajor)){
			return false;
		}
		// Reached only when the majors are equal.
		if(int.Parse(appVersionMajor) >= int.Parse(minVersionMajor)){
			//Compare Minor version
			if(int.Parse(appVersionMinor) >= int.Parse(minVersionMinor)){
				return false;
			}else{
				return true;
			}
		}else{
			return true;
		}
		
	}

	void EnableEvent(){

		_state = SeasonalEventStatus.Active;
		
		if(OnEnableEvent != null){
			// Listeners receive the event folder name; OnDisableEvent below passes no parameters.
			OnEnableEvent(eventData.eventFolder);
		}
	}

	void DisableEvent(){

		_state = SeasonalEventStatus.Inactive;

		if(OnDisableEvent != null){
			OnDisableEvent();
		}
	}
}
