/*
 * Exercises the shop through Shop_Controller: coin packs paid through the test store, coins from a
 * reward video, and stamina and HP bought with coins after a confirmation. A coin purchase shows a
 * loading overlay that clears a step later whether or not the store pays. Results are checked in
 * UserData, the on-screen counters and PlayerPrefs, and the last test reads them back after a
 * restart.
 */
using COMMON;
using StandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Reports whether the shop's GameObject field with the given name is active.
    /// </summary>
    static bool On(Shop_Controller shop, string field) { return Host.Get<GameObject>(shop, field).activeSelf; }

    [Fact]
    public void Coin_packs_are_unpaid_and_credit_only_when_the_test_store_pays()
    {
        EnterStageSelect(1);
        var shop = Shop_Controller.GetInstance();
        shop.Show_Popup();

        // Before the store is set to pay, a pack shows the loading overlay for one step. The
        // overlay then clears along with the popup animation lock, and no coins are credited.
        Host.Click("Shop_Controller", "Set_BuyCoin_1");
        Assert.True(On(shop, "m_BuyLoading"));
        Host.Step();
        Assert.False(On(shop, "m_BuyLoading"));
        Assert.False(Common.Shared.m_isPopupAni);
        Assert.Equal(0, UserData.coin);
        // What billing calls once paid is no button's.
        Assert.False(Program.Click("Shop_Controller.Complete_BuyCoin_6"));
        Assert.Equal(0, UserData.coin);

        // Once the store pays, pack i+1 credits credit[i] on top of the current count; for example
        // pack 3 adds 600.
        UnityPurchasing.PayForTest(true);
        int[] credit = { 100, 330, 600, 900, 2000, 5000 };
        for (int i = 0; i < 6; i++)
        {
            int before = UserData.coin;
            Host.Click("Shop_Controller", "Set_BuyCoin_" + (i + 1));
            Host.Step();
            Assert.Equal(before + credit[i], UserData.coin);
            Assert.False(On(shop, "m_BuyLoading"));
        }
        // No errors may be logged across all six purchases.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A_reward_video_gives_10_20_or_30_coins_with_the_music_stopped_and_the_button_follows_the_loaded_video()
    {
        EnterStageSelect(1);
        var shop = Shop_Controller.GetInstance();
        var bgm = SoundManager.GetInstance().m_BGM_AudioSource;
        shop.Show_Popup();
        Assert.True(On(shop, "m_FreeCoin_On"));
        bool musicDuringVideo = true;
        // Records whether the music was playing at the moment the reward fires, to show it is
        // stopped during the video and playing again afterwards.
        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.OnAdRewarded += (s, e) => musicDuringVideo = bgm.isPlaying;

        Host.Click("Shop_Controller", "Set_BuyCoin_Free");
        Assert.False(musicDuringVideo);
        Assert.True(bgm.isPlaying);
        // The free button turns off while the video runs and is back on by 0.6 s.
        Assert.False(On(shop, "m_FreeCoin_On"));
        Assert.True(AdsManager.GetInstance().CanShowRewardVideo());
        Host.Run(0.6f);
        Assert.True(On(shop, "m_FreeCoin_On"));
        Host.Run(0.5f);
        // The reward can be any of three amounts, so the test accepts each of them.
        Assert.Contains(UserData.coin, new[] { 10, 20, 30 });
        Assert.False(Common.Shared.m_isPopupAni);
    }

    [Fact]
    public void Stamina_and_hp_are_bought_with_coins_after_yes_and_too_few_coins_opens_the_coin_tab_and_what_is_bought_survives_a_restart()
    {
        EnterStageSelect(1);
        var shop = Shop_Controller.GetInstance();
        var ask = Host.Find<ShopAskPopupController>();
        shop.Show_Popup();

        // With 0 coins, Yes on the stamina pack switches the shop to the coin tab and leaves
        // stamina at 100.
        shop.Set_BuyStamina_1();
        Assert.True(Host.Object("ShopAskPopup").activeSelf);
        // The confirmation text is ask-popup entry 4 from the XML data.
        Assert.Equal(XmlManager.instance.LoadAskPopupDataByIndex(4), Host.Get<UILabel>(ask, "m_Text").text);
        ask.Set_Yes();
        Host.Run(1f);
        Assert.False(Host.Object("ShopAskPopup").activeSelf);
        Assert.True(Host.Get<UIToggle>(shop, "m_Toggle_Coin").value);
        Assert.Equal(100, UserData.stamina);

        // With 1000 coins the fifth stamina pack costs 450 and adds 100, leaving 550 coins and 200
        // stamina. Both menu counters show the new values.
        UserData.coin = 1000;
        shop.Set_BuyStamina_5();
        ask.Set_Yes();
        Host.Run(1f);
        Assert.Equal(550, UserData.coin);
        Assert.Equal(200, UserData.stamina);
        Assert.Equal("550", Host.Get<UILabel>(Host.Find<Menu_Coin>(), "m_Text_Count").text);
        Assert.Equal("200", Host.Get<UILabel>(Host.Find<Menu_Stamina>(), "m_Text_Count").text);
        // The dialog is closed: its Yes can't be pressed again.
        Assert.False(Host.Click("ShopAskPopupController", "Set_Yes"));

        // HP costs 300 here. Buying it leaves 250 coins and HP at 7, and the shown price rises to
        // 390.
        Assert.Equal("300", Host.Get<UILabel>(shop, "m_Hp_Price").text);
        shop.Buy_Hp();
        ask.Set_Yes();
        Host.Run(1f);
        Assert.Equal(250, UserData.coin);
        Assert.Equal(7, UserData.hp);
        Assert.Equal("390", Host.Get<UILabel>(shop, "m_Hp_Price").text);
        // The HP purchase also adds one to achievement 13's stored count.
        Assert.Equal("1", DataManager.Shard.Load_Data("Achivement_13_ClearCount_Cur"));
        Assert.Empty(Host.Errors);

        // Restart followed by LoadData reads back the stored coins, stamina and HP.
        Restart();
        UserData.LoadData();
        Assert.Equal(250, UserData.coin);
        Assert.Equal(200, UserData.stamina);
        Assert.Equal(7, UserData.hp);
    }
}
