using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

// What the stage tests do as the player (take found items, use, combine and take apart items, turn
// dials and cranks, buy the god hand) and what they look at.
public abstract class StageTest : GameTest
{
    // The found item's close-up closed by the player's tap.
    protected static void Got()
    {
        Host.Run(0.3f);
        Assert.True(Host.Click("UI_GetItem", "Set_Get_ItemEnd"));
        Host.Run(0.5f);
    }

    // An item taken: tapped in the room, or its button clicked in the open popup.
    protected static void Pick(string item, bool inPopup = false)
    {
        if (inPopup) Click(item);
        else Tap(item);
        Got();
    }

    // A container opened and the item found in it taken.
    protected static void Pick(string holder, string item)
    {
        Tap(holder);
        Pick(item);
    }

    // An NGUI button's call on a popup's object, which must be shown.
    protected static void Click(string obj, string method = "Find") { Assert.True(Host.Click(obj, method), obj); }

    // The slot holding the item (Get_IsEmpty first: a slot not started yet reads its icon there).
    static int Slot(string item) { return Inventory.Shared.m_SlotList.FindIndex(slot => !slot.Get_IsEmpty() && slot.Get_ItemName() == item); }

    // An item chosen in the inventory (or the secret item in that secret slot) and taken in hand
    // with the use button.
    protected static void Use(string item, int secretSlot = -1)
    {
        InGameManager.GetInstance().Show_Inventory();
        if (secretSlot >= 0) Inventory.Shared.Select_SecrectItem(secretSlot);
        else Inventory.Shared.SelectItem(Slot(item));
        Inventory.Shared.Click_UseButton();
        Host.Run(Build.HideClip + 0.2f);
        Assert.True(Inventory.Shared.IsUsingItem(item));
    }

    // Two items chosen in the inventory and combined, the result's close-up closed.
    protected static void Combine(string a, string b)
    {
        InGameManager.GetInstance().Show_Inventory();
        Inventory.Shared.SelectItem(Slot(a));
        Inventory.Shared.SelectItem(Slot(b));
        Inventory.Shared.Click_CombineButton();
        Taken();
    }

    // An item chosen in the inventory and taken apart, the parts' close-ups closed.
    protected static void Dismantle(string item)
    {
        InGameManager.GetInstance().Show_Inventory();
        Inventory.Shared.SelectItem(Slot(item));
        Inventory.Shared.Click_DismantleButton();
        Taken();
    }

    static void Taken()
    {
        Host.Run(0.6f);
        Got();
        Back();
    }

    protected static bool Has(string item) { return Slot(item) >= 0; }

    protected static List<Hint> Hints() { return Host.Get<List<Hint>>(Hint_Controller.GetInstance(), "m_HintList"); }

    protected static bool Cleared(int hint) { return Host.Get<bool>(Hints()[hint], "m_IsClear"); }

    // The stage's hints, as many as given, all marked cleared.
    protected static void AllCleared(int hints)
    {
        Assert.Equal(hints, Hints().Count);
        Assert.All(Hints(), h => Assert.True(Host.Get<bool>(h, "m_IsClear")));
    }

    protected static bool Active(string name) { return Host.Object(name).activeSelf; }

    // A door shows its open look (its child 0).
    protected static bool DoorOpen(string door) { return Host.Object(door).transform.GetChild(0).gameObject.activeSelf; }

    protected static int Life() { return InGame_HpController.GetInstance().Get_LifeCount(); }

    // A wrong touch that costs a life, the damage effect run out.
    protected static void Damages(Action touch)
    {
        int lives = Life();
        touch();
        Host.Run(2.1f);
        Assert.Equal(lives - 1, Life());
    }

    protected static int Room() { return ChangeRoom.Shared.Get_RoomNum(); }

    // A popup button pressed so many times.
    protected static void Repeat(Action button, int times)
    {
        for (int i = 0; i < times; i++) button();
    }

    // Buttons of a popup pressed in the order given, as the player clicks them.
    protected static void Buttons(Component popup, string method, params int[] order)
    {
        foreach (int b in order) Click(popup.name, method + b);
    }

    // Each button of a popup pressed as often as given, in order (button 1 first).
    protected static void Press(Component popup, string method, params int[] times)
    {
        for (int b = 0; b < times.Length; b++)
            for (int i = 0; i < times[b]; i++) Click(popup.name, method + (b + 1));
    }

    // The god hand bought for 100 coins over the open puzzle popup.
    protected static void GodHand()
    {
        UserData.coin = 100;
        Assert.True(Host.Click("RightTop_Menu", "Show_GodHandPopup"));
        Assert.True(Host.Click("HintAskPopupController", "Set_BuyHint"));
        Host.Run(0.5f);
    }

    // A finger held on a dial or handle and moved round its centre (the middle of the screen) in
    // steps of `degrees` (clockwise positive), as NGUI passes the press and release to the popup.
    protected static void Turn(UI_Popup_Base dial, int steps, float degrees)
    {
        float a = 0;
        Action<float> at = angle => Host.Press(640 + 100 * (float)Math.Sin(angle * Mathf.Deg2Rad), 360 + 100 * (float)Math.Cos(angle * Mathf.Deg2Rad));
        at(a);
        Click(dial.name, "Set_Press_Pendant_A");
        for (int i = 0; i < steps; i++) at(a += degrees);
        Click(dial.name, "Set_Release_Pendant_A");
        Host.Release(640, 360);
    }

    // The handle held and dragged clockwise round its centre (where the UI camera shows it, 100
    // pixels out), two turns and a bit.
    protected static void Crank(Component popup, Transform handle)
    {
        var centre = Find<Camera>("Camera").WorldToScreenPoint(handle.position);
        Func<float, Vector3> at = deg => centre + 100 * new Vector3((float)Math.Sin(deg * Math.PI / 180), (float)Math.Cos(deg * Math.PI / 180), 0);
        var p = at(0);
        Host.Press(p.x, p.y);
        Click(popup.name, "Set_Press_Pendant_A");
        for (float deg = 10; deg <= 760; deg += 10) { p = at(deg); Host.Press(p.x, p.y); }
        Click(popup.name, "Set_Release_Pendant_A");
        Host.Release(p.x, p.y);
    }

    // A popup's part held, moved and let go as a finger does on the screen: pressed where the UI
    // camera shows it, moved to `past` pixels beyond `end` (a point inside the 1280 x 720 screen),
    // the part's press and release clicked as the finger makes them (the release reaches it only
    // while it is still shown: a part its puzzle hides at the end gets none).
    protected static void Drag(Component popup, string part, Transform from, Transform end, Vector3 past)
    {
        var cam = Find<Camera>("Camera");
        Vector3 a = cam.WorldToScreenPoint(from.position), b = cam.WorldToScreenPoint(end.position) + past;
        Assert.True(b.x >= 0 && b.x <= 1280 && b.y >= 0 && b.y <= 720, "off screen: " + b.x + ", " + b.y);
        Host.Press(a.x, a.y);
        Click(popup.name, part + "_Press");
        Host.Press(b.x, b.y);
        Host.Click(popup.name, part + "_Release");
        Host.Release(b.x, b.y);
    }
}
