/*
 * Checks that loading the stage table yields twenty stages with their stamina costs, secret and
 * box flags, and a clear state taken from saved preferences.
 */
using COMMON;
using UnityEngine;
using Xunit;

public class StageDataTests : GameTest
{
    [Fact]
    public void Stage_table_loads_twenty_stages_with_costs_and_saved_clears()
    {
        // This is set before loading so the load can read it, and it shows up at list index 1.
        PlayerPrefs.SetString("Chapter_1_StageClearAni_2", "True");

        Common.Shared.Load_StageDataList();

        var list = Common.Shared.m_StageDataList;
        Assert.Equal(20, list.Count);
        Assert.Equal(10, list[4].m_Stamina);
        Assert.Equal(15, list[5].m_Stamina);
        Assert.Equal(15, list[19].m_Stamina);
        Assert.True(list[1].m_IsClear);
        Assert.False(list[2].m_IsClear);
        Assert.True(list[0].m_IsSecret);
        Assert.True(list[4].m_IsBox);
        Assert.False(list[0].m_IsBox);
    }
}
