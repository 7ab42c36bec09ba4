using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using PlayFab.ClientModels;
using PlayFab;

public class AdMobManager : MonoBehaviour
{
    //AdMob IDs
    public string iosAppID = "";
    public string androidAppID = "";
    public string iosAdUnitID = "";
    public string androidAdUnitID = "";

    RewardBasedVideoAd rewardBasedVideo;
    Action<bool> OnFinishedWatchingAd;

	static AdMobManager _instance;
	public static Mediation mediation { get; private set; }

	#region Monobehaviour Codes

	public static AdMobManager Instance{
		get{
			return _instance;
		}
	}

	void Awake(){
		if (_instance == null)
			_instance = this;

		if (_instance != this)
			Destroy (gameObject);
	}

	void Start () {
		Invoke ("LateInit", 1f);

		PlayerActionTracker.OnPlayerAction += (action, param) => {
			if(action == PlayerAction.OnPlayerLoggedInToPlayFab){
				OnPlayFabLogin();
			}
		};
	}

	#endregion

	private void LateInit(){
		InitializeAdMob ();
		InitializeUnityAds ();
	}

	private void InitializeAdMob(){
		//AdMob Stuff
		string appId = "";
		if (GameSettings.useTestAds)
			appId = "ca-app-pub-3940256099942544~3347511713";
		else
#if UNITY_IOS
			appId = iosAppID;
#else
			appId = androidAppID;
#endif

		// Initialize the Google Mobile Ads SDK.
		MobileAds.Initialize(appId);

		//AdMob Here
		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		//Handle Events
		HandleEvents();

		//Get GDPR Consent First, Then Do The Remaining Codes
		if (GDPRConsentHandler.Instance) {
			GDPRConsentHandler.Instance.RequestConsent (() => {
				//Request RewardBasedVideo After Consent is Obtained
				RequestRewardBasedVideo ();
			});
		} else {
			Debug.LogError ("Player Data Required Here");
		}
	}

	private void InitializeUnityAds(){
		if (!GameSettings.chinaLocalization) {
			Advertisement.Initialize ("UNITY_ADS_GAME_ID", false);
		} else {
			Advertisement.Initialize ("UNITY_ADS_GAME_ID_CN", false);
		}
	}

	#region EVENT HANDLING

	void HandleEvents(){
		// Called when an ad request has successfully loaded.
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		// Called when an ad request failed to load.
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		// Called when an ad is shown.
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		// Called when the ad starts to play.
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		// Called when the user should be rewarded for watching a video.
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		// Called when the ad is closed.
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		// Called when the ad click caused the user to leave the application.
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
	}

	private void OnPlayFabLogin(){
		GetMediationSettingsOnServer ();
	}
	#endregion

	private void GetMediationSettingsOnServer(){
		
		PlayFabClientAPI.GetTitleData (new GetTitleDataRequest {
			Keys = new List<string> () {
				"AdMediation"
			}
		}, (result) => {
			int index = int.Parse(result.Data["AdMediation"]);
			ChangeMediation(index);
			Debug.Log(string.Format("Mediation Changed to {0}", (Mediation)index));
		}, (obj) => {
			Debug.LogWarning("Mediation Change Failed");
		});		
	}

	public void ChangeMediation(int index){
		mediation = (Mediation)index;
	}

	void RequestRewardBasedVideo(){
		Debug.Log ("Requesting AdMob Ads");
		string adUnitId = "";
		if (GameSettings.useTestAds)
			adUnitId = "ca-app-pub-3940256099942544/5224354917";
		else
#if UNITY_IOS
			adUnitId = iosAdUnitID;
#else
			adUnitId = androidAdUnitID;
#endif
		AdRequest request;
		if (PlayerDataManager.Instance.hasPersonalizedAds) {
			request = new AdRequest.Builder ().Build ();
		} else {
			request = new AdRequest.Builder ().AddExtra ("npa", "1").Build ();
		}
        rewardBasedVideo.LoadAd(request, adUnitId);
	}

	#region REWARDED VIDEO

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
		AudioManager.Instance.PauseBGM ();
    }

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
		//Request The New Ad
		RequestRewardBasedVideo();
		
		//Event
        print("HandleRewardBasedVideoClosed event received");
		AudioManager.Instance.ResumeBGM ();

		if (OnFinishedWatchingAd != null) {
			OnFinishedWatchingAd(false);
			OnFinishedWatchingAd = null;
		}
    }

	public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

        //Do Reward Here
        if (OnFinishedWatchingAd != null) {
            OnFinishedWatchingAd(true);
            OnFinishedWatchingAd = null;
        }
        
    }

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }
	#endregion

    /// <summary>
    /// Shows the video using the Google AdMob API.
    /// </summary>
    /// <param name="_onFinishedWatchingAd"></param>
    public void ShowVideo(Action<bool> _onFinishedWatchingAd)
    {
        Debug.Log("Showing video. Callback setup.");
        this.OnFinishedWatchingAd = _onFinishedWatchingAd;

        rewardBasedVideo.Show();
    }

    /// <summary>
    /// This function confirms if the an ad is ready to play.
    /// </summary>
    /// <value>Returns true if an ad has been loaded.</value>
    public bool isAdReady
    {
        get
        {
            return (rewardBasedVideo.IsLoaded());
        }
    }
}
