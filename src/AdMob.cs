/*
 * Wraps the Google Mobile Ads banner, interstitial and reward-based video for the game. RequestAd
 * must run before any other public method, because it fetches the shared video instance,
 * subscribes its handlers and creates the banner and interstitial that the show, hide and remove
 * methods use. Ad events call back into game singletons: opening an ad stops background music when
 * SoundManager reports it on, and closing one restarts the music and requests a new ad. A loaded
 * video tells the shop its video-coin offer is ready, and a reward goes to the shop or to the
 * game-over continue, depending on AdsManager's coin flag.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdMob
{
    private RewardBasedVideoAd rewardBasedVideo;
    private BannerView bannerView;
    private InterstitialAd interstitial;

    public AdMob()
    {

    }
    public void RequestAd()
    {
        // RewardBasedVideoAd.Instance is one object shared through the SDK, and AdsManager lets
        // this method run only once through its b_requestAd flag.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.OnAdOpening += RewardBasedVideo_OnAdOpening; 
        this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdCompleted += RewardBasedVideo_OnAdCompleted;
        // The instance and its handlers must be set before this call, because
        // RequestRewardBasedVideo loads into that same instance.
        RequestRewardBasedVideo();
        RequestBanner();
        RequestInterstitial();
    }

    private void RewardBasedVideo_OnAdCompleted(object sender, EventArgs e)
    {
        
    }

    private void RequestBanner()
    {
        string AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
        // The banner is anchored at the bottom of the screen, and AdsManager hides it right after
        // RequestAd, so it stays out of view until ShowBanner.
        bannerView = new BannerView(AD_UNIT_ID, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void RemoveAd()
    {
        bannerView.Destroy();
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    private void RequestInterstitial()
    {
        string AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(AD_UNIT_ID);
        interstitial.OnAdOpening += Interstitial_OnAdOpening;
        interstitial.OnAdClosed += Interstitial_OnAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    private void Interstitial_OnAdOpening(object sender, EventArgs e)
    {
        if(SoundManager.GetInstance().IsBGM())
        {
            SoundManager.GetInstance().Stop_BGM();
        }
    }

    private void Interstitial_OnAdClosed(object sender, EventArgs e)
    {
        // An interstitial is shown once, so the next one starts loading here.
        RequestInterstitial();
        if(SoundManager.GetInstance().IsBGM())
        {
            SoundManager.GetInstance().Play_BGM();
        }
    }
    public void ShowInterstitialAd()
    {
        // When the interstitial has not finished loading, the call returns without showing
        // anything and without starting a new request.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void RequestRewardBasedVideo()
    {
        string AD_UNIT_ID = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
        AdRequest request = null;
        request = new AdRequest.Builder().Build();
        // Unlike the banner and interstitial, the video takes its ad unit ID on each load rather
        // than when it is constructed.
        rewardBasedVideo.LoadAd(request, AD_UNIT_ID);
        rewardBasedVideo.OnAdLoaded += RewardBasedVideo_OnAdLoaded;
    }

    private void RewardBasedVideo_OnAdLoaded(object sender, EventArgs e)
    {
        Shop_Controller temp = Shop_Controller.GetInstance();

        // With the null check, a video that loads while no shop controller is found does not
        // throw.
        if(temp != null)
        {
            temp.Set_Ready_VideoCoin();
        }
    }

    private void RewardBasedVideo_OnAdOpening(object sender, EventArgs e)
    {
        if(SoundManager.GetInstance().IsBGM())
        {
            SoundManager.GetInstance().Stop_BGM();
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // AdsManager.ShowRewardAd sets m_isCoin just before the video is shown, so it records
        // which offer started this video: true pays free coins, false grants the continue.
        if(AdsManager.GetInstance().m_isCoin)
        {
            // 코인
            Shop_Controller.GetInstance().Complete_BuyCoin_Free();
        }
        else{
            // 광고 보고 이어하기
            InGame_GameOver.GetInstance().Complete_VideoContinue();
        }
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // AdsManager is told first, so it records the watch and clears the quest flag before the
        // next video is requested.
        AdsManager.GetInstance().ClosedRewardAd();
        RequestRewardBasedVideo();
        if(SoundManager.GetInstance().IsBGM())
        {
            SoundManager.GetInstance().Play_BGM();
        }
    }

    public bool IsLoadedRewardBasedVideo()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

}
