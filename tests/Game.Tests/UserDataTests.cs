using System;
using COMMON;
using StandIn;
using UnityEngine;
using Xunit;

public class UserDataTests : GameTest
{
    [Fact]
    public void Stamina_comes_back_a_point_every_two_minutes_while_the_shop_counts_down()
    {
        EnterStage(1);
        UserData.stamina = 50;
        // The points that fell due while the shop was closed are granted when it first opens
        // (250 s overdue: three), and the next one counts down from what is left.
        PlayerPrefs.SetString("Stamina_Time", DateTime.Now.AddSeconds(-250).Ticks.ToString());
        Host.Find<Shop_Controller>().Show_Popup();
        Host.Step();
        Assert.Equal(53, UserData.stamina);
        var left = new DateTime(long.Parse(PlayerPrefs.GetString("Stamina_Time"))) - DateTime.Now;
        Assert.InRange(left.TotalSeconds, 108, 111);
        Assert.Equal("53/100", Host.Get<UILabel>(Host.Find<Shop_Popup>(), "m_Text_Stamina").text);
        Assert.StartsWith("0", Host.Get<UILabel>(Host.Find<Shop_Popup>(), "m_Text_Time").text);

        PlayerPrefs.SetString("Stamina_Time", DateTime.Now.AddSeconds(-1).Ticks.ToString());
        Host.Run(1.1f);
        Assert.Equal(54, UserData.stamina);

        // Full stamina stops the timer.
        UserData.stamina = 99;
        PlayerPrefs.SetString("Stamina_Time", DateTime.Now.AddSeconds(-1).Ticks.ToString());
        Host.Run(1.1f);
        Assert.Equal(100, UserData.stamina);
        Assert.Equal("0", PlayerPrefs.GetString("Stamina_Time"));
        Assert.Equal("MAX", Host.Get<UILabel>(Host.Find<Shop_Popup>(), "m_Text_Time").text);
    }
}
