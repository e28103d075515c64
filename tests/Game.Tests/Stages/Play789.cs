using System.Collections.Generic;
using StandIn;
using UnityEngine;

// What the stage 7 to 9 tests do as the player: take found items, use items, turn dials; and what
// they look at.
static class Play789
{
    // The found item's close-up closed by the player's tap.
    public static void Got()
    {
        Host.Click("UI_GetItem", "Set_Get_ItemEnd");
        Host.Run(0.5f);
    }

    // A container opened and the item found in it taken.
    public static void Take(string holder, string item)
    {
        foreach (var name in new[] { holder, item })
        {
            Host.TapWorld(Host.Object(name).transform.position);
            Host.Run(0.1f);
        }
        Got();
    }

    // The god hand bought for 100 coins over the open puzzle popup.
    public static void GodHand()
    {
        UserData.coin = 100;
        Host.Click("RightTop_Menu", "Show_GodHandPopup");
        Host.Click("HintAskPopupController", "Set_BuyHint");
        Host.Run(0.5f);
    }

    // An item chosen in the inventory and taken in hand with the use button.
    public static void Use(string item)
    {
        Host.Click("InGameManager", "Show_Inventory");
        Inventory.Shared.SelectItem(Inventory.Shared.m_SlotList.FindIndex(slot => slot.Get_ItemName() == item));
        Inventory.Shared.Click_UseButton();
        Host.Run(Build.HideClip + 0.5f);
    }

    public static bool Has(string item) { return Inventory.Shared.m_SlotList.Exists(slot => slot.Get_ItemName() == item); }

    public static bool Cleared(int hint) { return Host.Get<bool>(Host.Get<List<Hint>>(Hint_Controller.GetInstance(), "m_HintList")[hint], "m_IsClear"); }

    public static bool Active(string name) { return Host.Object(name).activeSelf; }

    // A finger held on a dial and moved round its centre (the middle of the screen) in steps of
    // `degrees` (clockwise positive), as NGUI passes the press and release to the popup.
    public static void Turn(UI_Popup_Base dial, int steps, float degrees)
    {
        float a = 0;
        System.Action<float> at = angle => Host.Press(640 + 100 * (float)System.Math.Sin(angle * Mathf.Deg2Rad), 360 + 100 * (float)System.Math.Cos(angle * Mathf.Deg2Rad));
        at(a);
        dial.SendMessage("Set_Press_Pendant_A");
        for (int i = 0; i < steps; i++) at(a += degrees);
        dial.SendMessage("Set_Release_Pendant_A");
        Host.Release(640, 360);
    }
}
