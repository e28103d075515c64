/*
 * Drives the game from launch to its first playable stage through Host, which loads scenes,
 * advances frames and time, clicks named objects and reads private fields. The tests check scene
 * changes, timings, stored values and sound at each point. Order inside each test matters, because
 * every assertion describes the state reached by the steps before it.
 */
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    [Fact]
    public void Launch_runs_permission_logo_and_title_then_the_tap_opens_the_chapter_scene()
    {
        Host.LoadScene(Scenes.First);
        // The first step moves from the first scene to the logo. By the second step the game
        // services sign-in has already happened.
        Host.Step();
        Assert.Equal("Scene_Logo", Host.ActiveScene);
        Host.Step();
        Assert.True(GameServices.Instance.IsLoggedIn());
        // The logo holds for about three seconds of run time. It is still shown at 2.8 s and has
        // been replaced by the title 0.2 s later.
        Host.Run(2.8f);
        Assert.Equal("Scene_Logo", Host.ActiveScene);
        Host.Run(0.2f);
        Assert.Equal("Scene_Title", Host.ActiveScene);
        // By 1.5 s into the title, the 20 stage records are loaded, stamina stands at its starting
        // 100 and the menu music is playing.
        Host.Run(1.5f);

        Assert.Equal(20, Common.Shared.m_StageDataList.Count);
        Assert.Equal(100, UserData.stamina);
        Assert.Equal("BGM_MainMenu", SoundManager.GetInstance().m_BGM_AudioSource.clip.name);
        Assert.True(SoundManager.GetInstance().m_BGM_AudioSource.isPlaying);

        Host.Click("Title", "Set_Door");
        // Tapping the door does not switch scenes at once. The title is still active 3 s later,
        // and the chapter scene has taken over by 4.5 s.
        Host.Run(3f);
        Assert.Equal("Scene_Title", Host.ActiveScene);
        Host.Run(1.5f);
        Assert.Equal("Scene_Chapter", Host.ActiveScene);
        Assert.Contains("eSE_TapToStart_s232", Host.Played);
    }

    [Fact]
    public void A_denied_permission_quits_and_the_other_first_scene_goes_to_the_logo()
    {
        // With permission denied the game asks to quit and stays on the first scene.
        HG.PermissionManager.DeniedForTest = true;
        Host.LoadScene(Scenes.First);
        Host.Step();
        Assert.True(Application.isQuitting);
        Assert.Equal(Scenes.First, Host.ActiveScene);

        // After Restart, the FirstLogoLoading entry reaches the logo in a single step, with no
        // permission stage before it.
        Restart();
        Host.LoadScene(Scenes.FirstLogoLoading);
        Host.Step();
        Assert.Equal("Scene_Logo", Host.ActiveScene);
    }

    [Fact]
    public void Choosing_a_chapter_brings_it_forward_then_opens_its_stage_map()
    {
        Launch();
        Host.Click("Title", "Set_Door");
        // Five seconds after the tap the chapter scene is up, so its BG selector can be found.
        Host.Run(5f);
        var chapter = Find<Select_Chapter>("BG");

        chapter.Set_Chapter_2_Select();
        Host.Run(1f);
        // Selecting chapter 2 makes it the current index and slides its panel to local position
        // (0, 43, 0).
        Assert.Equal(2, Host.Get<int>(chapter, "m_Chapter_Index"));
        Assert.Equal(new Vector3(0, 43, 0), Host.Object("Chapter_2").transform.localPosition);

        // A drag of 50 px or less does nothing; a longer rightward one brings chapter 1 back.
        Input_Drag(chapter, 600, 650);
        Assert.Equal(2, Host.Get<int>(chapter, "m_Chapter_Index"));
        Input_Drag(chapter, 600, 700);
        Host.Run(1f);
        Assert.Equal(1, Host.Get<int>(chapter, "m_Chapter_Index"));

        // The first call brings chapter 2 forward again. The second call, on the chapter already
        // in front, opens its stage map.
        chapter.Set_Chapter_2_Select();
        Host.Run(1f);
        chapter.Set_Chapter_2_Select();
        Host.Run(1.5f);
        Assert.Equal("Scene_StageSelect", Host.ActiveScene);
        Assert.Equal(2, Common.Shared.m_SelectChapter);
        Assert.True(Host.Object("Chapter_2_Stage").activeSelf);
        Assert.False(Host.Object("Chapter_1_Stage").activeSelf);
    }

    /// <summary>
    /// Feeds a horizontal swipe at y 300 to the selector: each pointer change through Host is
    /// followed by the matching selector handler, press then release.
    /// </summary>
    static void Input_Drag(Select_Chapter chapter, float fromX, float toX)
    {
        Host.Press(fromX, 300);
        chapter.Button_Press();
        Host.Release(toX, 300);
        chapter.Button_Release();
    }

    [Fact]
    public void Starting_a_stage_pays_its_stamina_and_goes_through_loading_into_the_stage()
    {
        EnterStageSelect(1);
        // Stage 1 costs 10 stamina, so starting it takes stamina from 100 to 90 at once. It also
        // stores a stamina timestamp other than "0".
        Find<StageSelectManager>("StageSelectManager").Start_Stage();
        Assert.Equal(90, UserData.stamina);
        Assert.NotEqual("0", PlayerPrefs.GetString("Stamina_Time"));
        while (Host.ActiveScene != "Scene_Loading" && Host.Time < 5f) Host.Step();
        Host.Step();
        // One step into loading, the label shows one of the tips from the XML data.
        Assert.Contains(Host.Get<UILabel>(Host.Find<LoadingManager>(), "m_Text").text, LoadingTips());
        Host.Step();
        Assert.Equal("Scene_InGame", Host.ActiveScene);
        Host.Step();
        // Touch is locked as the stage opens and is released within 2.9 s.
        Assert.True(TouchController.GetInstance().IsNoTouch);
        Host.Run(2.9f);
        Assert.False(TouchController.GetInstance().IsNoTouch);
        Assert.Equal(1, InGameManager.CurStage);
    }

    /// <summary>
    /// Collects every tip text by index so the loading label can be matched against any of them.
    /// </summary>
    static string[] LoadingTips()
    {
        var tips = new string[XmlManager.instance.GetTipDataCount()];
        for (int i = 0; i < tips.Length; i++) tips[i] = XmlManager.instance.LoadTipDataByIndex(i);
        return tips;
    }

    [Fact]
    public void Too_little_stamina_asks_and_yes_opens_the_shop_on_the_stamina_tab()
    {
        EnterStageSelect(1);
        UserData.stamina = 5;
        Find<StageSelectManager>("StageSelectManager").Start_Stage();
        // Stamina 5 is below stage 1's cost of 10, so nothing is paid and the shop ask popup
        // appears instead.
        Assert.Equal(5, UserData.stamina);
        Assert.True(Host.Object("ShopAskPopup").activeSelf);

        Find<ShopAskPopupController>("ShopAskPopupController").Set_Yes();
        Host.Run(1f);
        Assert.True(Host.Object("ShopPopup").activeSelf);
        // Yes opens the shop on its stamina tab without leaving the stage map.
        Assert.True(Host.Get<UIToggle>(Host.Find<Shop_Controller>(), "m_Toggle_Stmaina").value);
        Assert.Equal("Scene_StageSelect", Host.ActiveScene);
    }
}
