/*
 * Follows stage unlocking on the chapter 1 map. Locked stages ignore taps, and clearing stage 1
 * opens stage 2, which stays open after Restart. The detail page shows the chosen stage's sprite
 * and stamina cost before the stage is started.
 */
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class StageSelectTests : GameTest
{
    [Fact]
    public void Only_open_stages_can_be_chosen_and_a_clear_opens_the_next_one_for_good()
    {
        EnterStageSelect(1);
        var list = Common.Shared.m_StageDataList;
        // Indices 0 and 10 start open and index 1 is locked. So stage 1 stays selected, and
        // tapping the locked Stage_1_2 does not change that.
        Assert.True(list[0].m_IsOpen);
        Assert.True(list[10].m_IsOpen);
        Assert.False(list[1].m_IsOpen);
        Assert.Equal(1, Common.Shared.m_SelectStage);
        Assert.True(Host.Object("Stage_1_2").transform.Find("Lock").gameObject.activeSelf);
        Host.Click("Stage_1_2", "Select_Stage");
        Host.Run(3f);
        Assert.Equal(1, Common.Shared.m_SelectStage);

        EnterStage(1);
        // The clear stores the chapter 1, stage 1 clear-animation flag as "False" and opens
        // list[1].
        Clear("Door_Clear");
        Assert.Equal("False", PlayerPrefs.GetString("Chapter_1_StageClearAni_1"));
        Assert.True(list[1].m_IsOpen);

        Restart();
        EnterStageSelect(1);
        Assert.True(Common.Shared.m_StageDataList[1].m_IsOpen);
        Assert.False(Host.Object("Stage_1_2").transform.Find("Lock").gameObject.activeSelf);
        Assert.True(Host.Object("Stage_1_3").transform.Find("Lock").gameObject.activeSelf);
        Host.Click("Stage_1_2", "Select_Stage");
        Host.Run(3f);
        // After Restart, selecting the now-open stage 2 shows the StageDetail_1 background and
        // releases the popup animation lock. A missing controller yields "" and fails the check.
        Assert.Equal(2, Common.Shared.m_SelectStage);
        Assert.Equal("StageDetail_1", Host.Find<Chapter_Detail_Controller>() is Chapter_Detail_Controller d ? Host.Get<UI2DSprite>(d, "m_DetailBG").sprite2D.name : "");
        Assert.False(Common.Shared.m_isPopupAni);

        // The page already shown can be chosen again without locking the map.
        Host.Click("Stage_1_2", "Select_Stage");
        Host.Run(1.5f);
        Assert.False(Common.Shared.m_isPopupAni);

        // Starting from the map reaches stage 2 in play within 6 s.
        Find<StageSelectManager>("StageSelectManager").Start_Stage();
        Host.Run(6f);
        Assert.Equal("Scene_InGame", Host.ActiveScene);
        Assert.Equal(2, InGameManager.CurStage);

        // Stage 6 (15 stamina) played last: its page turned to stage 1 shows stage 1's cost.
        EnterStage(6);
        EnterStageSelect(1);
        var cost = Host.Get<UILabel>(Host.Find<Chapter_Detail_Controller>(), "m_StaminaCount");
        Assert.Equal("15", cost.text);
        Host.Click("Stage_1_1", "Select_Stage");
        Host.Run(3f);
        // Stage 1's cost of 10 matches the drop from 100 to 90 seen when it is started.
        Assert.Equal("10", cost.text);
    }
}
