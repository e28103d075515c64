using StandIn;
using UnityEngine;
using Xunit;

public class Stage9Tests : StageTest
{
    [Fact]
    public void Stage_9_is_played_to_its_clear_door_with_the_hidden_key()
    {
        EnterStage(9);
        Pick("s2_1_drawer_1", "s9_totem_1");
        Pick("s2_1_box_1", "s9_bottle_2");

        // The sliding puzzle by the god hand: its drawer holds the magnet, the world map comes up.
        Tap("PopupPuzzle");
        var slide = Find<S9_Popup_1_Puzzle>("S9_Popup_1_Puzzle");
        GodHand();
        Host.Run(0.5f);
        Assert.True(slide.Get_IsSuccess());
        Assert.True(Active("SuccessDrawer"));
        Assert.True(Active("PopupWorldMap"));
        Pick("s9_magnet", true);
        Assert.False(Active("clock_popup"));
        Back();
        Tap("PopupWorldMap");
        Use("s9_magnet");
        Click("S9_Popup_5", "Set_Magnet");
        Assert.True(Active("world_code"));
        Back();

        // The number lock: a wrong code leaves it shut, 7 9 2 5 opens it on the key.
        Tap("PopupLock");
        var numbers = Find<S9_Popup_6>("S9_Popup_6");
        Assert.False(Host.Click("S9_Popup_6", "Get_Item"));
        Assert.False(Host.Click("S9_Popup_6", "Set_Open"));
        Click("S9_Popup_6", "Set_Pin_Press");
        Click("S9_Popup_6", "Set_Pin_Release");
        Assert.False(numbers.Get_IsSuccess());
        Assert.False(Cleared(3));
        int[] code = { 7, 9, 2, 5 };
        for (int dial = 0; dial < 4; dial++)
            for (int i = 0; i < code[dial]; i++)
            {
                Click("S9_Popup_6", "Button_" + (dial + 1) + "_Press");
                Click("S9_Popup_6", "Button_" + (dial + 1) + "_Release");
            }
        Click("S9_Popup_6", "Set_Pin_Press");
        Click("S9_Popup_6", "Set_Pin_Release");
        Assert.True(Cleared(3));
        Click("S9_Popup_6", "Set_Open");
        Pick("s9_key1", true);
        Assert.True(Active("s2_02_4"));
        Assert.False(Active("lock_key"));
        Back();
        Use("s9_key1");
        for (int i = 0; i < 3; i++) Tap("Door_Room1");
        Host.Run(0.5f);
        Assert.Equal(2, Room());
        Assert.False(Active("door1_lock"));

        // Room 2: the floor, the gas valve, the stove heating the totem.
        Pick("s2_2_drawer_1", "s9_clawbar");
        Pick("s2_2_closet_1", "s9_pipe_3");
        Pick("s2_2_fridge_1", "s9_bamboo_3");
        Use("s9_clawbar");
        Tap("s2_2_floor_1");
        Assert.True(Cleared(0));
        Tap("s2_2_floor_2");
        Use("s9_pipe_3");
        Click("S9_Popup_2", "Set_UsePipe");
        Click("S9_Popup_2", "Use_Handle");
        Host.Run(0.5f);
        Assert.True(Active("gas_on"));
        Back();
        Tap("GasRange");
        Assert.True(Cleared(1));
        Use("s9_totem_1");
        Tap("GasRange");
        Got();
        Assert.True(Has("s9_totem_2"));

        // The sink fills the bottle; water in the pot and the heater bring up the second key.
        Use("s9_bottle_2");
        Pick("s9_bottle_3");
        Use("s9_bottle_3");
        Tap("Water");
        Got();
        Use("s9_totem_2");
        Tap("Heater");
        Host.Run(2.5f);
        Pick("s9_key2");

        // The wall: bamboo, then the hot totem blow it open.
        Use("s9_bamboo_3");
        Tap("Wall");
        Use("s9_totem_2");
        Tap("Wall");
        Assert.True(Cleared(2));
        Host.Run(3.3f);
        for (int i = 0; i < 3; i++) Tap("Door_Room2");
        Host.Run(0.5f);
        Assert.Equal(3, Room());

        // Room 3: the secret board sets the hidden key in the fireplace; the lit fire burns.
        Tap("PopupSecretPuzzle");
        var board = Find<S9_Popup_4>("S9_Popup_4");
        Buttons(board, "Block_", 2, 1, 4, 5, 7, 9);
        Assert.False(board.Get_IsSuccess());
        Click("S9_Popup_4", "Block_2");
        Assert.True(Cleared(4));
        Assert.False(Host.Click("S9_Popup_4", "Block_2"));
        Host.Run(2.1f);
        Back();
        Tap("WallFire");
        Got();
        Assert.Equal("c1_hidden_key", Inventory.Shared.m_SecretSlotList[3].Get_ItemName());
        Use("s9_totem_2");
        Tap("WallFire");
        Assert.True(Active("fire_lit"));
        Use("s9_bottle_2");
        Tap("WallFire");
        Assert.Equal(4, Life());
        Host.Run(2.1f);

        Use("s9_key2");
        for (int i = 0; i < 3; i++) Tap("Door_Clear");
        Assert.True(PlayerPrefs.HasKey("Chapter_1_StageClearAni_9"));
        Assert.Equal("True", PlayerPrefs.GetString("Chapter_1_Stage_9_GetSecretItem", null));
        Assert.Empty(Host.Errors);
    }
}
