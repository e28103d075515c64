/*
 * Covers pausing in a stage and the back key across scenes. It checks which popups open or close,
 * whether effect sounds pause and resume, and which scene follows the confirmation dialogs.
 */
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class PauseTests : GameTest
{
    [Fact]
    public void Pause_stops_the_effects_until_closed_and_main_menu_asks_before_leaving()
    {
        EnterStage(1);
        var se = SoundManager.GetInstance().m_SE_AudioSourceList[0];
        se.Play();
        // Opening pause leaves a playing effect source paused rather than stopped.
        Host.Find<InGameManager>().Show_PausePopup();
        Assert.True(Host.Object("Pause_Popup").activeSelf);
        Assert.Equal("Pause", Host.Get<UILabel>(Host.Find<Pause_Popup>(), "m_Text_Title").text);
        Assert.True(se.isPaused);

        // Closing with Back resumes the source and clears the touch lock field.
        Back();
        Assert.False(Host.Object("Pause_Popup").activeSelf);
        Assert.True(se.isPlaying);
        Assert.False(Host.Get<bool>(TouchController.GetInstance(), "m_isNoTouch"));

        // With no popup open the back key pauses; main menu asks, and yes leaves the stage.
        Host.Key(KeyCode.Escape);
        Assert.True(Host.Object("Pause_Popup").activeSelf);
        Host.Find<Pause_Popup>().Show_MainMenuPopup();
        Assert.Equal("Main Menu", Host.Get<UILabel>(Host.Find<ShopAskPopupController>(), "m_Title").text);
        Find<ShopAskPopupController>("ShopAskPopupController").Set_Yes();
        // Yes on the main menu confirmation returns to the stage map within 0.5 s and leaves the
        // effect unpaused.
        Host.Run(0.5f);
        Assert.Equal("Scene_StageSelect", Host.ActiveScene);
        Assert.False(se.isPaused);
    }

    [Fact]
    public void The_back_key_leaves_the_stage_map_and_asks_before_quitting_the_chapter_scene()
    {
        EnterStageSelect(1);
        // On the stage map the back key returns to the chapter scene within 1.5 s.
        Host.Key(KeyCode.Escape);
        Host.Run(1.5f);
        Assert.Equal("Scene_Chapter", Host.ActiveScene);

        // Ignored during the chapter scene's fade, then the exit popup; back closes it.
        Host.Key(KeyCode.Escape);
        Assert.False(Host.Object("ShopAskPopup").activeSelf);
        // After 1.1 s the fade is over and the back key opens the exit popup.
        Host.Run(1.1f);
        Host.Key(KeyCode.Escape);
        Assert.True(Host.Object("ShopAskPopup").activeSelf);
        Back();
        Assert.False(Host.Object("ShopAskPopup").activeSelf);

        Host.Key(KeyCode.Escape);
        // Opening the exit popup again and pressing Yes quits the application.
        Find<ShopAskPopupController>("ShopAskPopupController").Set_Yes();
        Assert.True(Application.isQuitting);
    }
}
