/*
 * Drives MoPub interstitial and rewarded-video ads from one persistent instance. Start requests a
 * rewarded video, then init initializes rewarded video, subscribes handlers to the MoPubManager
 * events and requests both ad types, after which Start requests an interstitial again and calls
 * ShowInterstitial. Load events show the ad at once while the matching AutoPlay flag is set;
 * shown, failed and expired events clear those flags, so later loads are only cached until
 * something sets them again. A reward event tells MenuManager and GameManager, when present, that
 * an ad was viewed and requests the next video. Both show paths return early when PrefabController
 * reports the no-ads item.
 */
using UnityEngine;
using Assets.Scripts.Core.InternalControllers;

public class MoPubApi : MonoBehaviour
{
	private const string InterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	private const string RewardedVideoAdUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

	/// <summary>
	/// Set true by a load event and false by failure, expiry or showing; the show methods do not
	/// read it.
	/// </summary>
	private bool ReadyForInterstitialAd;
	public bool AutoPlayInterstitialAd;

	private bool ReadyForVideoAd;
	public bool AutoPlayVideoAd;

    /// <summary>
    /// Static, so the count is shared by every instance and survives scene loads; ShowInterstitial
    /// uses it to act only on every third call.
    /// </summary>
    private static int CountShowInterstitial;


    // Singleton
    public static MoPubApi Singleton = null;

    public void Awake()
	{
		// Keeps the first instance; a later duplicate removes only this component and returns
		// before it is marked to survive scene loads.
		if (Singleton == null) 
		{
			Singleton = this;
		} 
		else if(!Singleton.Equals(this))
		{
			Destroy (this);
			return;
		}

		DontDestroyOnLoad (this);
	}

	void init()
	{
		Debug.Log ("MoPubApi init events");

		MoPub.initializeRewardedVideo();

		MoPubManager.onInterstitialLoadedEvent += OnInterstitialLoaded;
		MoPubManager.onInterstitialFailedEvent += OnInterstitialFailedEvent;
		MoPubManager.onInterstitialDismissedEvent += OnInterstitialDismissedEvent;
		MoPubManager.onInterstitialExpiredEvent += OnInterstitialExpiredEvent;
		MoPubManager.onInterstitialShownEvent += OnInterstitialShownEvent;
		MoPubManager.onInterstitialClickedEvent += OnInterstitialClickedEvent;

		MoPubManager.onRewardedVideoLoadedEvent += OnRewardedVideoLoadedEvent;
		MoPubManager.onRewardedVideoFailedEvent += OnRewardedVideoFailedEvent;
		MoPubManager.onRewardedVideoExpiredEvent += OnRewardedVideoExpiredEvent;
		MoPubManager.onRewardedVideoFailedToPlayEvent += OnRewardedVideoFailedToPlayEvent;
		MoPubManager.onRewardedVideoReceivedRewardEvent += OnRewardedVideoReceivedRewardEvent;
		MoPubManager.onRewardedVideoShownEvent += OnRewardedVideoShowEvent;


		RequestInterstitial ();
		RequestRewardedVideo ();

		AutoPlayInterstitialAd = true;
		AutoPlayVideoAd = true;
	}

	void Start()
	{
        RequestRewardedVideo();

        Debug.Log ("MoPubApi start");

		init ();

		AutoPlayInterstitialAd = true;

		RequestInterstitial ();

		ShowInterstitial ();
    }

	public void RequestInterstitial()
	{	
		Debug.Log ("RequestInterstitial | ReadyForVideoAd = " + ReadyForVideoAd);

		MoPub.requestInterstitialAd (InterstitialAdUnitId, string.Empty);
	}

    public void ShowInterstitial()
    {
        if (PrefabController.GetNoAdsItem())
        {
            return;
        }

        // Counts calls whether or not an ad has loaded: calls 1 and 2 only increment, call 3
        // resets the count to 0, shows the ad and requests the next one.
        CountShowInterstitial++;
        if(CountShowInterstitial >= 3)
        {
            CountShowInterstitial = 0;
            Debug.Log("ShowInterstitial | ReadyForVideoAd = " + ReadyForVideoAd);

            MoPub.showInterstitialAd(InterstitialAdUnitId);

            RequestInterstitial();
        }
	}

	public void OnInterstitialLoaded()
	{
		Debug.Log ("OnInterstitialLoaded");

		ReadyForInterstitialAd = true;

        // Autoplay goes through ShowInterstitial, so the every-third-call counter still applies to
        // load-triggered shows.
        if (AutoPlayInterstitialAd)
        {
            ShowInterstitial();
        }
	}

	public void OnInterstitialFailedEvent()
	{
		Debug.Log ("OnInterstitialFailedEvent");

		ReadyForInterstitialAd = false;
	}

	public void OnInterstitialDismissedEvent()
	{
		Debug.Log ("OnInterstitialDismissedEvent");
	}

	public void OnInterstitialExpiredEvent()
	{
		Debug.Log ("OnInterstitialExpiredEvent");

		ReadyForInterstitialAd = false;

		AutoPlayInterstitialAd = false;
	}

	public void OnInterstitialShownEvent()
	{
		Debug.Log ("OnInterstitialShownEvent");
        
        // With AutoPlay cleared here, the interstitial requested below is cached but not shown
        // automatically when it loads.
        ReadyForInterstitialAd = false;
		AutoPlayInterstitialAd = false;

        

        RequestInterstitial();
	}

	public void OnInterstitialClickedEvent()
	{
		Debug.Log ("OnInterstitialClickedEvent");
	}

	public void RequestRewardedVideo()
	{
		Debug.Log ("RequestRewardedVideo");

		MoPub.requestRewardedVideo (RewardedVideoAdUnitId, null);

        MoPub.requestRewardedVideo(RewardedVideoAdUnitId, null);
    }

	public void ShowRewardedVideo()
	{
        if (PrefabController.GetNoAdsItem())
        {
            return;
        }

		Debug.Log ("ShowRewardedVideo");

        MoPub.showRewardedVideo(RewardedVideoAdUnitId);
    }

	public void OnRewardedVideoLoadedEvent(string adUnitId)
	{
		Debug.Log ("OnRewardedVideoLoadedEvent | adUnitId = " + adUnitId);

		ReadyForVideoAd = true;

        // Only the first load after init plays on its own; the shown, failed, expired and reward
        // events all clear AutoPlayVideoAd.
        if (AutoPlayVideoAd)
        {
            ShowRewardedVideo();
        }
	}

	public void OnRewardedVideoFailedEvent(string adUnitId)
	{
		Debug.Log ("OnRewardedVideoFailedEvent | adUnitId = " + adUnitId);

		ReadyForVideoAd = false;

		AutoPlayVideoAd = false;
	}

	public void OnRewardedVideoShowEvent (string adUnitId)
	{
		Debug.Log ("OnRewardedVideoShowEvent | adUnitId = " + adUnitId);

		ReadyForVideoAd = false;

        AutoPlayVideoAd = false;

    }

    public void OnRewardedVideoExpiredEvent(string adUnitId)
	{
		Debug.Log ("OnRewardedVideoExpiredEvent | adUnitId = " + adUnitId);

		AutoPlayVideoAd = false;
	}

	public void OnRewardedVideoFailedToPlayEvent(string adUnitId)
	{
		Debug.Log ("OnRewardedVideoFailedToPlayEvent | adUnitId = " + adUnitId);

		ReadyForVideoAd = false;
		AutoPlayVideoAd = false;
	}

	public void OnRewardedVideoReceivedRewardEvent(MoPubManager.RewardedVideoData rewardedVideoData)
	{
		Debug.Log ("OnRewardedVideoReceivedRewardEvent | rewardedVideoData = " + rewardedVideoData);

        // Either manager may be absent depending on the loaded scene, so each is notified only
        // when its singleton exists.
        if (MenuManager.Singleton != null)
        {
            MenuManager.Singleton.AdsViewing(true);
        }

        if (GameManager.singleton != null)
        {
            GameManager.singleton.AdsViewing(true);
        }

        // The next video is requested at once, but AutoPlay is cleared just after, so it waits for
        // an explicit ShowRewardedVideo call.
        RequestRewardedVideo();

		ReadyForVideoAd = false;
		AutoPlayVideoAd = false;
	}

	void Update()
	{

	}
}
