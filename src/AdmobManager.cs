/*
 * Shows banner, interstitial and rewarded video ads through Google Mobile Ads and pays coins for
 * watched rewarded videos. Start builds the banner and interstitial, wires the load, failure and
 * reward handlers, and delays the first interstitial and video requests. Failed or used ads are
 * requested again by Invoke timers, and each timer is cancelled first so only one request is
 * pending. A rewarded video asked for before it has loaded sets ShowRewardVideoOnLoad, so it plays
 * once loading succeeds, or VideoAdAlertPopup appears if loading fails. Instance points to the
 * copy that woke last.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class AdmobManager : MonoBehaviour
{

    InterstitialAd interstitial;
    BannerView bannerView;
    RewardBasedVideoAd rewardBasedVideo;
    EnergyManager EnergyMngr;
    CoinManager CoinMngr;

    bool ShowRewardVideoOnLoad;

    public GameObject VideoAdAlertPopup;

    public static AdmobManager Instance;

    void Awake()
    {
        // This is overwritten on every launch, so a rewarded video always pays 100 coins, while
        // the sensitivity default is written only when no value exists yet.
        PlayerPrefs.SetInt("rewardadsgold", 100);
        if (PlayerPrefs.HasKey("sensivityvalue"))
        {
            print("sensivityvar");
        }else{
            PlayerPrefs.SetFloat("sensivityvalue",15.0f);
        }
        Instance = this;
        // EnergyManager and CoinManager must be on the same GameObject as this component.
        EnergyMngr = this.gameObject.GetComponent<EnergyManager>();
        CoinMngr = this.gameObject.GetComponent<CoinManager>();

    }

    // Use this for initialization
    void Start()
    {
        string interstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        string bannerId = "YOUR_BANNER_AD_UNIT_ID";


        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);
        interstitial = new InterstitialAd(interstitialId);

        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleOnRewardedAdFailedToLoad;

        requestBanner();
        // Invoke delays are in seconds: the video is requested after 10 and the interstitial after
        // 12.
        Invoke("RequestInterstitial", 12);
        Invoke("RequestRewardBasedVideo", 10);
        bannerView.Show();
    }

    void requestBanner()
    {
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        //your device ID
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        bannerView.LoadAd(request);

    }

    void RequestInterstitial()
    {
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Both banner and interstitial failures land here, and either one reschedules only the
    /// interstitial request, 5 seconds later.
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        CancelInvoke("RequestInterstitial");
        Invoke("RequestInterstitial", 5);
    }

    public void HandleOnRewardedAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (ShowRewardVideoOnLoad)
        {
            Instantiate(VideoAdAlertPopup);
            ShowRewardVideoOnLoad = false;
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log("User rewarded with: " + amount.ToString() + " " + type);

        // The payout comes from PlayerPrefs, not from args.Amount, and goes through the Coin
        // setter, so it is saved and the coin display updates.
        int rewardadsGold = PlayerPrefs.GetInt("rewardadsgold");
        CoinMngr.Coin += rewardadsGold;

        CancelInvoke("RequestRewardBasedVideo");
        Invoke("RequestRewardBasedVideo", 3);
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        if (ShowRewardVideoOnLoad)
        {
            ShowRewardedVideo();
        }
    }

    /// <summary>
    /// After an interstitial is shown, the next one loads 5 seconds later; when none is ready, a
    /// load starts at once and nothing is shown this time.
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            
            interstitial.Show();
            CancelInvoke("RequestInterstitial");
            Invoke("RequestInterstitial", 5);
        }
        else
        {
            CancelInvoke("RequestInterstitial");
            RequestInterstitial();
        }
    }

    void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
        //your device id
        AdRequest request = new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
        rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void ShowRewardedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            ShowRewardVideoOnLoad = false;
        }
        else
        {
            // The flag stops repeated taps from sending more than one request while a video is
            // loading.
            if (!ShowRewardVideoOnLoad)
            {
                CancelInvoke("RequestRewardBasedVideo");
                RequestRewardBasedVideo();
                ShowRewardVideoOnLoad = true;
            }
        }
    }

	public void showbanner() {
		bannerView.Show ();
		
	}
	public void hidebanner() {
		bannerView.Hide ();
	}

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
        bannerView.Show();
    }

    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed (object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}
	
	public void HandleOnAdLeftApplication (object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}
}
