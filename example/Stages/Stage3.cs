// Stage 3 (chapter 1, stage 3): a store room, a garage with a rusty car, the rail track with its
// cart and a hidden room. The keypad opens the garage; there the battery, the fish, the saw and the
// car give the cleaner, the car key and the gear that works the lever to the track. On the track
// the cart takes its key and oil and its lever ends the stage; with the gear on the cart it goes to
// the hidden room instead, where the secret lever lies and stage 5's pendant opens the secret door.
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage3(Stage s)
    {
        // ---------- room 1 ----------
        s.Object<Obj_Normal_repeat>("cabinet1_1", 1, -8, -3, 2, 2).Hides(s.Item("s3_key1", 1, -8, -1));
        s.Object<Obj_Normal_repeat>("box_1", 1, -3, -3, 2, 1.5f).Hides(s.Item("s3_spanner", 1, -3, -1));
        var doorRoom1 = s.Door("Door_Room1_1", 1, 10, 0, "Next", 2, true);
        var keypad = s.Popup<S3_PuzzlePopup_1>("door1_lock", 1, 7, 0, 1, 2);
        s.Opener().Affects(doorRoom1.gameObject);
        Set(keypad, "m_NumList", List(4, i => Script<UI2DSprite>("Num_" + i, keypad.transform, false)));
        Set(keypad, "m_NumImageList", Sprites("num", 10));
        Set(keypad, "m_ScreenOpen", Obj("ScreenOpen", keypad.transform, false));
        Set(keypad, "m_ScreenError", Script<UI2DSprite>("ScreenError", keypad.transform, false));
        Set(keypad, "m_AnimationCurve", Rise());
        foreach (var key in new[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "Del", "Enter" })
            Button("NumPad_" + key, keypad.transform, keypad, "Touch_NumPad_" + key);

        // ---------- room 2 ----------
        s.Door("Door_Room2_1", 2, -11, 0, "Prev", 1);
        var doorRoom2 = s.Door("Door_Room2", 2, 11, 0, "Next", 3, true);

        // The battery under its cover, which the spanner takes off.
        var battery = s.Object<Obj_Item>("s3_battery_2", 2, -6, -3);
        battery.transform.position += new Vector3(0, 0, -0.5f);
        var poly = battery.gameObject.Add<PolygonCollider2D>();
        poly.points = new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        poly.enabled = false;
        battery.Off();
        s.Object<Obj_Item>("car_battery_cover", 2, -6, -3, 1.5f, 1.5f).Affects(battery.gameObject).gameObject.Add<SpriteRenderer>();

        // The fish in the water: the battery kills it and frees the bottle of cleaner.
        var fish = s.Popup<S3_Popup_4>("Water", 2, -2, 4, 3, 2);
        s.Opener().Affects(s.Shown("Water_tap", 2, -2, 4, true), s.Shown("Water_fish_dead", 2, -2, 4, false));
        var fishSkeleton = Button("Fish", fish.transform, fish, "Set_Touch_Fish").Add<Spine.Unity.SkeletonAnimation>().Playing("ani_4_1");
        Set(fish, "m_Fish", fishSkeleton);
        Set(fish, "m_Collider", Collider(fishSkeleton.gameObject, 200, 100));
        var bottle = PopupItem("s3_bottle", fish.transform, true).Calls(fish, "Get_Bottle");
        bottle.GetComponent<Collider2D>().enabled = false;
        Set(fish, "m_ItemCollider", bottle.GetComponent<Collider2D>());

        s.Object<Obj_Normal>("car_rust", 2, 2, -3, 2, 1).Hides(s.Item("s3_key2", 2, 2, -1.5f));

        // The saw wheel: the car key can be taken only while the saw rests.
        var saw = s.Popup<S3_PuzzlePopup_2>("SawToothedWheel", 2, 6, -3, 2, 2);
        s.Opener().Affects(s.Shown("wheel_carkey", 2, 6, -3, true));
        Set(saw, "m_DamageCollider", Collider(Button("Saw", saw.transform, saw, "Select_SawDamage"), 200, 200));
        var carkey = PopupItem("s3_carkey", saw.transform, true).Affects(saw.gameObject);
        Set(saw, "m_ItemCollider", carkey.GetComponent<Collider2D>());

        // The car: its key unlocks and opens the door; inside, the bonnet release and the glove box.
        var carInside = s.Popup<S3_Popup_1>("car_door_2", 2, 0, 1, 3, 2);
        var bonnet = s.Object<Obj_Normal_repeat>("car_bonnet_2", 2, 4, 1, 2, 1.5f).Hides(s.Item("s3_gear", 2, 4, 3));
        bonnet.gameObject.SetActive(false);
        var bonnetShut = s.Shown("car_bonnet_1", 2, 4, 1, true);
        bonnetShut.Add<SpriteRenderer>();
        s.Opener().Affects(bonnetShut, bonnet.gameObject).gameObject.SetActive(false);
        Set(carInside, "m_Bonnet_1", Obj("Bonnet_1", carInside.transform, false));
        Set(carInside, "m_Bonnet_2", Obj("Bonnet_2", carInside.transform, false));
        Part<Obj_Normal_repeat>("car_p_box_1", carInside.transform);
        Button("BonnetRelease", carInside.transform, carInside, "Set_Open_Bonnet");
        s.Object<Obj_Normal>("car_door_1", 2, 0, 1, 3, 2).Off()
            .Affects(s.Shown("car_unlocked", 2, 0, 1, false), s.Shown("car_light_on", 2, 0, 3, false), s.Shown("car_light_off", 2, 0, 3, true), s.Opener().gameObject);

        // With the gear set in its works, the lever opens the door to the track.
        var gearBox = s.Popup<S3_Popup_2>("Spine_Gear", 2, -9, 3, 2, 2);
        gearBox.Calls(gearBox, "Set_Gear");
        var lever = s.Object<S3_Lever>("lever_1", 2, -9, 0, 1, 2).Affects(doorRoom2.gameObject);
        s.Opener().Affects(lever.gameObject);
        Set(gearBox, "m_ItemGear", PopupItem("s3_gear", gearBox.transform, false).Calls(gearBox, "Get_Gear").gameObject);

        // ---------- room 3 ----------
        s.Door("Door_Room3", 3, -11, 0, "Prev", 2);
        s.Object<Obj_Normal_repeat>("cabinet2_1", 3, -7, -3, 2, 2).Hides(s.Item("s3_cask_2", 3, -7, -1));

        // The oil hole fills the empty cask.
        var oilhole = s.Popup<S3_Popup_3>("Oilhole", 3, -3, 2, 2, 2);
        s.Opener().Affects(s.Shown("oilhole_cask", 3, -3, 2, false), s.Shown("oilhole_oil", 3, -3, 2, false));
        Set(oilhole, "m_ItemOilCask", Skeleton("Cask", oilhole.transform, false));
        Set(oilhole, "m_Collider", Collider(Button("Slot", oilhole.transform, oilhole, "Set_OilCask"), 200, 200));
        var cask = PopupItem("s3_cask_3", oilhole.transform, true).Calls(oilhole, "Get_OilCask");
        cask.GetComponent<Collider2D>().enabled = false;
        Set(oilhole, "m_ItemCollider", cask.GetComponent<Collider2D>());

        // The cart's box: the car key opens it, four buttons on its closed lid held for their times
        // open it.
        var box = s.Popup<S3_PuzzlePopup_3>("box_1", 3, 3, -3, 2, 1.5f);
        box.tag = "PuzzlePopup";
        s.Opener().Affects(s.Shown("box_1_open", 3, 3, -3, false), s.Shown("box_1_key", 3, 3, -3, false)).gameObject.SetActive(false);
        s.Object<Obj_Normal>("CarkeyOpen", 3, 3, -3, 2, 1.5f).Affects(s.Shown("cart_open", 3, 3, -1, false), s.Opener().gameObject);
        var closed = Obj("CoverClose", box.transform);
        Set(box, "m_Cover_Close", closed);
        for (int i = 1; i <= 4; i++)
        {
            Obj("Button_" + i, closed.transform).Holds(box, "Button_" + i + "_Press", "Button_" + i + "_Release");
        }
        var lid = Obj("CoverOpen", box.transform, false);
        Set(box, "m_Cover_Open", lid);
        PopupItem("s3_key3", lid.transform, true).Calls(box, "Get_Key");
        Set(box, "m_PushLight", List(4, i => Obj("PushLight_" + (i + 1), box.transform, false)));
        Set(box, "m_SuccessLight", List(4, i => Script<UI2DSprite>("SuccessLight_" + (i + 1), box.transform, false)));
        Set(box, "m_AnimationCurve", Rise());

        // The cart: its cover takes the car key, its keyhole the key, its tank the oil, its works
        // the gear; its lever ends the stage, or with the gear goes to the hidden room.
        var cart = s.Popup<S3_Popup_5>("Spine_Rail", 3, 7, 0, 3, 2);
        var oilFull = s.Shown("Rail_Oil_Full", 3, 7, 0, false);
        var gearSet = s.Shown("Rail_Set_Gear", 3, 7, 0, false);
        var keySet = s.Shown("Rail_Set_Key", 3, 7, 0, false);
        var railSkeleton = s.Opener().Affects(oilFull, gearSet, keySet).gameObject.Add<Spine.Unity.SkeletonAnimation>();
        Set(cart, "m_ItemGear", PopupItem("s3_gear", cart.transform, false).Calls(cart, "Get_Gear").gameObject);
        foreach (var use in new[] { "Set_Key", "Set_Oil", "Set_Gear" }) Button(use, cart.transform, cart, use);
        var cover = Part<Obj_ActiveChild>("rail_p_cover", cart.transform).Off();
        Obj("rail_p_cover_shut", cover.transform);
        var keyhole = Part<Obj_ActiveChild>("rail_p_keyhole_1", cart.transform).Off();
        Obj("rail_p_key_in", keyhole.transform, false);
        Set(keyhole, "b_activeChild", true);
        RailLever(s.Object<S3_RailLever>("Rail_Lever_1", 3, 10, -3, 1, 2), railSkeleton, oilFull, gearSet, keySet);

        // ---------- room 4, the hidden room ----------
        var secretDoor = s.Door("Door_SecretClear", 4, 6, 0, "SecretClear", 4, true);
        var hiddenLever = s.Item("c1_hidden_lever", 4, -5, 0);
        Set(hiddenLever, "b_isSecretItem", true);
        s.Object<Obj_Normal_repeat>("Secretbox_1", 4, -5, -2, 2, 1.5f).Hides(hiddenLever);
        var secret = s.Popup<S3_Popup_7>("SecretKey", 4, -1, 2, 2, 2);
        secret.Calls(secret, "Use_SecretKey");
        s.Opener().Affects(s.Shown("secret_key", 4, -1, 2, false), secretDoor.gameObject);
        Set(secret, "m_Key", Obj("Key", secret.transform, false));

        var cart2 = s.Popup<S3_Popup_6>("Spine_Rail_2", 4, 2, -2, 3, 2);
        cart2.Calls(cart2, "Set_Gear");
        var gearSet2 = s.Shown("Rail2_Set_Gear", 4, 2, -2, false);
        var railSkeleton2 = s.Opener().Affects(oilFull, gearSet2).gameObject.Add<Spine.Unity.SkeletonAnimation>();
        Set(cart2, "m_ItemGear", PopupItem("s3_gear", cart2.transform, false).Calls(cart2, "Get_Gear").gameObject);
        RailLever(s.Object<S3_RailLever>("Rail_Lever_2", 4, 5, -3, 1, 2), railSkeleton2, oilFull, gearSet2, keySet);

        void RailLever(S3_RailLever railLever, Spine.Unity.SkeletonAnimation rail, GameObject oil, GameObject gear, GameObject key)
        {
            Set(railLever, "m_Rail_Lever", rail);
            Set(railLever, "m_Oil_Full", oil);
            Set(railLever, "m_Set_Gear", gear);
            Set(railLever, "m_Set_Key", key);
        }
    }
}
