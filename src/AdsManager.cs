/*
 * A singleton MonoBehaviour that persists across scenes, initializes the mobile ads SDK on Start
 * and forwards game calls to one AdMob instance. rewardData tracks whether a reward video may be
 * offered and when one was last watched. ShowRewardAd stores which kind of reward is pending, and
 * ClosedRewardAd, which AdMob calls back, starts the wait only for non-quest videos. Every public
 * method except RequestAd uses adMob, so RequestAd must have run first.
 */
using System;
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    private bool b_requestAd = false;

    private AdMob adMob = null;

    private Ad_Reward.RewardData rewardData;

    private static AdsManager instance = null;

    public bool m_isCoin = false;

    public static AdsManager GetInstance()
    {
        if (instance == null)
        {
            // The first call searches the scene and caches what it finds. If there is no
            // AdsManager, it logs an error and returns null, and callers then fail on dereference.
            instance = (AdsManager)FindObjectOfType(typeof(AdsManager));

            if (instance == null)
            {
                Debug.LogError("Singleton Error");
            }
        }

        return instance;
    }

    private void Awake()
    {
        // Keeps the manager, its AdMob instance and its reward state alive across scene loads.
        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        GoogleMobileAds.Api.MobileAds.Initialize("YOUR_ADMOB_APP_ID");

        RequestAd();
    }

    #region Public Method

    public void RequestAd()
    {
        // The flag lets the request run only once per manager, so the SDK handlers and ad objects
        // are created only once.
        if(b_requestAd){
            return;
        }

        b_requestAd = true;

        adMob = new AdMob();

        adMob.RequestAd();

       // A fresh start allows a video right away, with the watch time set to now.
       rewardData.b_canShow = true;
       rewardData.lastWatch_dateTime = System.DateTime.Now;
 
        HideBanner();
    }

    public void ShowBanner()
    {
        adMob.ShowBanner();
    }

    public void HideBanner()
    {
        adMob.HideBanner();
    }

    public void ShowInterstitialAd()
    {
        adMob.ShowInterstitialAd();
    }

    public void ShowRewardAd(bool b_isCoin, bool b_isQuestReward)
    {
        m_isCoin = b_isCoin;
        rewardData.b_isQuestReward = b_isQuestReward;
        adMob.ShowRewardBasedVideo();
    }

    public void ProvideReward(int amount)
    {
        // Quest videos add no coins through this method.
        if(rewardData.b_isQuestReward == false){
            UserData.coin += amount;
        }
    }

    // 보였던 보상형 광고를 닫았을 때.
    public void ClosedRewardAd()
    {
        if(rewardData.b_isQuestReward == false){
            // A coin or continue video blocks further offers and restarts the timer that
            // rewardData uses for its remaining-time values.
            rewardData.b_canShow = false;
            rewardData.lastWatch_dateTime = System.DateTime.Now;
        }
        
        // The flag is cleared so that a later non-quest video is not treated as a quest reward.
        rewardData.b_isQuestReward = false;
    }

     public void RemoveAd()
    {
        adMob.RemoveAd();
    }

    public bool IsLoadedRewardVideo()
    {
        return adMob.IsLoadedRewardBasedVideo();
    }

    public void RequestRewardVideo()
    {
        adMob.RequestRewardBasedVideo();
    }


    #endregion

    #region Reward Methods

    public bool CanShowRewardVideo()
    {
        return rewardData.b_canShow;
    }
 

    public float GetRemainTimeRate()
    {
        return rewardData.GetRemainTimeRate();
    }

    public string GetRemainTimeUntilCanShowRewardVideo()
    {
        return rewardData.GetRemainTimeUntilCanShow();
    }



    #endregion

}
