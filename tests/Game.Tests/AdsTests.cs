/*
 * Checks the game's ad flow, reading the ad wrapper's private fields through Host.Get. A
 * rewarded-video continue after game over brings back every life and the in-game music. The banner
 * shows only while a popup is open. Leaving the clear screen shows an interstitial with the music
 * stopped, then loads the next one. After RemoveAd the banner no longer shows.
 */
using COMMON;
using GoogleMobileAds.Api;
using StandIn;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    static AdMob Ads { get { return Host.Get<AdMob>(AdsManager.GetInstance(), "adMob"); } }

    [Fact]
    public void After_game_over_a_reward_video_continues_with_full_lives()
    {
        EnterStage(1);
        var hp = InGame_HpController.GetInstance();
        // Damage equal to UserData.hp takes every life, and the 3 s run lets the game-over screen
        // open.
        hp.Damage(UserData.hp);
        Host.Run(3f);
        var gameOver = InGame_GameOver.GetInstance();
        Assert.True(gameOver.gameObject.activeSelf);
        Assert.Equal(0, Host.Get<int>(hp, "m_LifeCount"));

        gameOver.Set_VideoContinue();
        Assert.True(Common.Shared.m_isPopupAni);
        Host.Run(4.5f);
        Assert.False(gameOver.gameObject.activeSelf);
        Assert.Equal(UserData.hp, Host.Get<int>(hp, "m_LifeCount"));
        Assert.False(Common.Shared.m_isPopupAni);
        Assert.Equal("BGM_InGame", SoundManager.GetInstance().m_BGM_AudioSource.clip.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void The_banner_shows_with_a_popup_and_leaving_the_clear_screen_shows_an_interstitial_without_music()
    {
        EnterStageSelect(1);
        var banner = Host.Get<BannerView>(Ads, "bannerView");
        Assert.False(banner.IsShowing);
        Shop_Controller.GetInstance().Show_Popup();
        Assert.True(banner.IsShowing);
        Back();
        Assert.False(banner.IsShowing);

        Common.Shared.m_SelectStage = 1;
        Host.LoadScene("Scene_InGame");
        Host.Run(3f);
        var interstitial = Host.Get<InterstitialAd>(Ads, "interstitial");
        Assert.True(interstitial.IsLoaded());
        var bgm = SoundManager.GetInstance().m_BGM_AudioSource;
        bool? musicDuringAd = null;
        // Stays null unless the ad opens, and xUnit's Assert.False fails on null, so the check
        // below also fails if no interstitial was shown.
        interstitial.OnAdOpening += (s, e) => musicDuringAd = bgm.isPlaying;
        InGameManager.GetInstance().m_InGameClear.gameObject.SetActive(true);

        InGameManager.GetInstance().Set_MenuScene();
        Assert.False(musicDuringAd);
        Assert.True(bgm.isPlaying);
        // The shown interstitial is replaced at once, and the new one is expected to be loaded a
        // second later.
        Assert.NotSame(interstitial, Host.Get<InterstitialAd>(Ads, "interstitial"));
        Host.Run(1f);
        Assert.Equal("Scene_StageSelect", Host.ActiveScene);
        Assert.True(Host.Get<InterstitialAd>(Ads, "interstitial").IsLoaded());

        AdsManager.GetInstance().RemoveAd();
        AdsManager.GetInstance().ShowBanner();
        Assert.False(Host.Get<BannerView>(Ads, "bannerView").IsShowing);
        Assert.Empty(Host.Errors);
    }
}
