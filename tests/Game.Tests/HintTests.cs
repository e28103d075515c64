/*
 * Checks the two paid helps of a stage: hints bought with coins through the ask popup, and the God
 * Hand that solves an open puzzle. Each costs coins once, saves its purchase in PlayerPrefs and
 * counts an achievement. Each is free when the stage is entered again. With too few coins the
 * balance stays as it was.
 */
using System.Collections.Generic;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class HintTests : GameTest
{
    /// <summary>
    /// Reads the controller's private hint list by reflection.
    /// </summary>
    static List<Hint> Hints() { return Host.Get<List<Hint>>(Hint_Controller.GetInstance(), "m_HintList"); }

    [Fact]
    public void A_hint_bought_with_coins_is_shown_and_free_from_then_on()
    {
        EnterStage(7);
        Assert.Equal(XmlManager.instance.Get_HintDataCount(7), Hints().Count);
        Assert.True(Host.Click("HintPopup", "Show_Popup"));
        // Index 1 is the second hint, and its purchase is checked below under the key with Hint_2.
        var hint = Hints()[1];
        var ask = Host.Find<HintAskPopupController>();

        // Too few coins: the coin-fail texts, and yes opens the shop.
        UserData.coin = 30;
        hint.Buy();
        Assert.Equal("Buy this hint for 40 coins?", Host.Get<UILabel>(ask, "m_Text").text);
        // With 30 of 40 coins the first press only turns the popup into its coin-fail state. The
        // second press opens the shop, so the two Backs close the shop and then the ask popup.
        ask.Set_BuyHint();
        Assert.Equal("Not Enough Coins", Host.Get<UILabel>(ask, "m_Title").text);
        Assert.Equal(30, UserData.coin);
        ask.Set_BuyHint();
        Assert.True(Host.Object("ShopPopup").activeSelf);
        Back();
        Back();
        Assert.True(Host.Object("HintPopup").activeSelf);

        UserData.coin = 100;
        Assert.True(Host.Click("Hint(Clone)#2", "Buy"));
        ask.Set_BuyHint();
        Assert.False(Host.Click("Hint(Clone)#2", "Buy"));
        // 100 coins less the hint's 40 leave 60.
        Assert.Equal(60, UserData.coin);
        Assert.Equal("True", PlayerPrefs.GetString("Stage_7_Hint_2_Buy"));
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_11_ClearCount_Cur"));
        Host.Run(1f);
        // After 1 s the cover has faded to alpha 0 and the label holds the hint text for the
        // chosen language.
        Assert.Equal(0f, Host.Get<UI2DSprite>(hint, "m_Hint_Cover").color.a);
        Assert.Equal(XmlManager.instance.Load_HintData_ByIndex(7, 1, "English"), Host.Get<UILabel>(hint, "m_Hint_Text").text);
        Assert.Empty(Host.Errors);

        // Next time the stage is played the hint costs nothing.
        EnterStage(7);
        // The purchase saved in PlayerPrefs outlives the new stage entry, so Buy opens no ask
        // popup and charges nothing.
        Hints()[1].Buy();
        Assert.Equal(60, UserData.coin);
        Assert.False(Host.Object("HintAskPopup").activeSelf);
    }

    [Fact]
    public void The_god_hand_solves_an_open_puzzle_for_coins_once_and_for_free_after()
    {
        EnterStage(7);
        Tap("PopupPuzzle");
        var puzzle = Host.Find<S7_Popup_3>();
        Assert.True(puzzle.gameObject.activeSelf);
        Assert.True(RightTop_Menu.GetInstance().m_GodHandOn.activeSelf);
        Assert.False(RightTop_Menu.GetInstance().m_GodHandOnFree.activeSelf);

        UserData.coin = 50;
        // 50 coins are short of the 100 asked, so the puzzle stays unsolved.
        RightTop_Menu.GetInstance().Show_GodHandPopup();
        Assert.Equal("Let the God Hand solve this puzzle for 100 coins?", Host.Get<UILabel>(Host.Find<HintAskPopupController>(), "m_Text").text);
        Host.Find<HintAskPopupController>().Set_BuyHint();
        Assert.False(puzzle.Get_IsSuccess());
        Back();
        Back();

        UserData.coin = 150;
        Tap("PopupPuzzle");
        RightTop_Menu.GetInstance().Show_GodHandPopup();
        Host.Find<HintAskPopupController>().Set_BuyHint();
        // 150 less 100 leaves 50.
        Assert.Equal(50, UserData.coin);
        Assert.True(puzzle.Get_IsSuccess());
        Assert.Equal("True", PlayerPrefs.GetString("S7_Popup_3_UseGodHand"));
        Assert.Equal("1", PlayerPrefs.GetString("Achivement_12_ClearCount_Cur"));

        EnterStage(7);
        Tap("PopupPuzzle");
        // Once used on this puzzle, the God Hand shows its free mark and solves the puzzle again
        // without charging.
        Assert.True(RightTop_Menu.GetInstance().m_GodHandOnFree.activeSelf);
        RightTop_Menu.GetInstance().Show_GodHandPopup();
        Assert.True(Host.Find<S7_Popup_3>().Get_IsSuccess());
        Assert.Equal(50, UserData.coin);
    }
}
