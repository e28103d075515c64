using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class InGameTests : GameTest
{
    [Fact]
    public void A_stage_starts_with_its_prefabs_and_frees_touch_after_the_start_animation()
    {
        EnterStage(1);

        Assert.Equal("Scene_InGame", Host.ActiveScene);
        Assert.Equal(1, InGameManager.CurStage);
        Assert.NotNull(Host.Object("Stage_1(Clone)"));
        Assert.False(Common.Shared.m_isPopupAni);
        Assert.False(Host.Get<bool>(TouchController.GetInstance(), "m_isNoTouch"));
        Assert.Empty(Host.Errors);
    }
}
