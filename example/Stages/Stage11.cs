// Stage 11 (chapter 2, stage 1). Room 1, the kitchen: a cat guarding a key, four bowls a fish goes
// through, an oven, a fridge and a drawer. Room 2: the hay with the egg and the hidden panel, the
// counter safes holding the coin, and the keypad that unlocks the exit.
using Spine.Unity;
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage11(Stage s)
    {
        // The indices of s.Root.m_Obj_Popup used below line up with the order of these eight
        // calls: 0 is the hay, 1 and 2 the two bowls with skeletons, 3 the mixing bowl, 4 the
        // small bowl, 5 the drawer, 6 the counter and 7 the keypad. Moving or inserting one shifts
        // every later index.
        var hay = s.Popup<S11_Popup_2>("Popup_Hey", 2, -8, 0, 3, 3);
        var bowl1 = s.Popup<S11_Popup_3>("Spine_Bowl_1", 1, -2, 2, 2, 2);
        var bowl2 = s.Popup<S11_Popup_4>("Spine_Bowl_2", 1, 10, 2, 2, 2);
        var mixing = s.Popup<S11_Popup_5>("Popup_bowl", 1, 2, 2, 2, 2);
        var small = s.Popup<S11_Popup_6>("Popup_bowl_2_1", 1, 6, 2, 2, 2);
        var drawer = s.Popup<S11_Popup_7>("Popup_Drawer", 1, 12, -3, 2, 2);
        var counter = s.Popup<S11_Popup_8>("Popup_Counter", 2, 0, 0, 3, 3);
        var keypad = s.Popup<S11_Popup_9>("Popup_Clear", 2, 6, 2, 2, 2);
        var openers = s.Root.m_Obj_Popup;

        // ---------- room 1 ----------
        var cat = s.Object<S11_CatFish>("Cat", 1, -10, 0, 4, 3);
        Set(cat, "m_Spine_Cat", Skeleton("Spine_Cat", cat.transform).Playing("ani_1_1"));
        Set(cat, "m_CatCollider", s.Item("s1_key", 1, -13, -4).GetComponent<Collider2D>().Disabled());
        // Fish 1 alone lies at (-4, -5) and gets false for the last flag. Fish 2 to 5 all sit at
        // (-7, -4) and get true. Each item's object goes into the matching field; for example, i =
        // 3 sets m_Fish_3 to s1_fish_3.
        for (int i = 1; i <= 5; i++)
            Set(cat, "m_Fish_" + i, s.Item("s1_fish_" + i, 1, i == 1 ? -4 : -7, i == 1 ? -5 : -4, i != 1).gameObject);
        // The sixth fish is no item but a plain object under the cat, hidden at first.
        Set(cat, "m_Fish_6", Obj("Cat_Fish_6", cat.transform, false));
        // Transform.Find matches by name among Root's direct children only, so each name here must
        // be one already given to an item. A name that misses makes Find return null, and the
        // chained GetComponent then throws. Each match, the key included, is made to affect the
        // cat.
        foreach (var name in new[] { "s1_fish_1", "s1_fish_2", "s1_fish_3", "s1_fish_4", "s1_fish_5", "s1_key" })
            s.Root.transform.Find(name).GetComponent<Obj_Item>().Affects(cat.gameObject);

        // These two bowls animate their openers in the room; their popups get separate skeletons
        // further down.
        openers[1].gameObject.Add<SkeletonAnimation>().Playing("ani_1_1");
        openers[2].gameObject.Add<SkeletonAnimation>().Playing("ani_2_1");
        openers[3].Affects(s.Shown("bowl_1_egg", false), s.Shown("bowl_1_mixed", false), s.Shown("bowl_1_fish", false), s.Shown("bowl_1_empty", false));
        openers[4].Affects(s.Shown("bowl_2_fish", false));

        // The whisk in the oven can be taken while the oven is open.
        var whisk = s.Item("s1_whisk", 1, 4.5f, -3);
        // The whisk starts untouchable, with its collider off, and gets a SpriteRenderer of its
        // own.
        whisk.GetComponent<Collider2D>().Disabled();
        whisk.gameObject.Add<SpriteRenderer>();
        s.Object<Obj_Normal_repeat>("oven_1_1", 1, 2, -3, 3, 2).Affects(whisk.gameObject);
        s.Object<Obj_Normal_repeat>("fridge_1_1", 1, 8, -3, 3, 2).Hides(s.Item("s1_fork", 1, 8, -5.5f));
        s.Door("Door_Room2", 1, 12.5f, 3, "Prev", 2);

        // ---------- room 2 ----------
        s.Door("Door_Room1", 2, -12.5f, 3, "Prev");
        var exit = s.Door("Door_Room2_Clear", 2, 10, 0, "Clear", 1, true);
        openers[0].Affects(s.Shown("hay_top", true), s.Shown("hay_egg", true), s.Shown("hay_bottom", true), s.Shown("hay_board", true), s.Shown("hay_hidden_key", true));
        openers[6].Affects(s.Shown("counter_safe_1_open", false), s.Shown("counter_safe_2_open", false));
        // The keypad's opener, index 7, governs the screws, the cover and the exit door kept just
        // above.
        openers[7].Affects(s.Shown("clear_screws", true), s.Shown("clear_cover", true), exit.gameObject);

        // ---------- the popups ----------
        // The hay is the popup itself, its collider off once the screws show.
        Collider(hay.gameObject, 400, 300);
        hay.Calls(hay, "Touch_Hey");
        Set(hay, "m_Hey", List(6, i => Obj("Hey_" + (i + 1), hay.transform)));
        // Four screws, Screw_1 to Screw_4, each a 20 by 20 button calling UnLock_Screw_1 to
        // UnLock_Screw_4; all four colliders start off.
        Set(hay, "m_ScrewList", List(4, i => Collider(Button("Screw_" + (i + 1), hay.transform, hay, "UnLock_Screw_" + (i + 1)), 20, 20).Disabled()));
        Set(hay, "m_EggCollider", PopupItem("s1_egg", hay.transform, true).Calls(hay, "Get_EggItem").GetComponent<Collider2D>().Disabled());
        var panel = Collider(Button("Board", hay.transform, hay, "Open_Panel"), 100, 100).Disabled();
        Set(hay, "m_PanelCollider", panel);
        // The secret key starts hidden and reports through Get_SecretItem. The popup keeps its
        // object as m_Item.
        var hiddenKey = PopupItem("c2_hidden_key", hay.transform, false).Calls(hay, "Get_SecretItem");
        Set(hiddenKey, "b_isSecretItem", true);
        Set(hay, "m_Item", hiddenKey.gameObject);

        Set(bowl1, "m_SkeletonAnimation", Skeleton("Spine_Bowl_3", bowl1.transform).Playing("ani_3_1"));
        Set(bowl2, "m_SkeletonAnimation", Skeleton("Spine_Bowl_4", bowl2.transform).Playing("ani_4_2"));
        // The array is typed as the shared base so all four popup kinds fit one loop. Each gets a
        // Bowl button that calls its own Use_Bowl.
        foreach (var bowl in new UI_Popup_Base[] { bowl1, bowl2, mixing, small }) Button("Bowl", bowl.transform, bowl, "Use_Bowl");

        Set(mixing, "m_bowl_1_p_1", Obj("bowl_1_p_1", mixing.transform, false));
        Set(mixing, "m_bowl_1_p_2", Obj("bowl_1_p_2", mixing.transform, false));
        Set(mixing, "m_bowl_1_p_3", Obj("bowl_1_p_3", mixing.transform, false));
        Set(mixing, "m_Fish", Obj("Fish", mixing.transform, false));
        Set(small, "m_Fish", Obj("Fish", small.transform, false));

        Set(drawer, "m_Hole_1", Button("Hole_1", drawer.transform, drawer, "Use_Hole"));
        Set(drawer, "m_Hole_2", Obj("Hole_2", drawer.transform, false));
        // Only the closed drawer is a button, and the field keeps its transform rather than the
        // object. The open drawer starts hidden.
        Set(drawer, "m_Drawer_Close", Button("Drawer_Close", drawer.transform, drawer, "Use_Handle").transform);
        Set(drawer, "m_Drawer_Open", Obj("Drawer_Open", drawer.transform, false));
        Set(drawer, "m_Item", PopupItem("s1_friednet", drawer.transform, false).gameObject);
        Set(drawer, "m_AnimationCurve", Shake());

        // Each safe, shut or open, is pressed to open, empty or shut it.
        for (int i = 1; i <= 2; i++)
        {
            // Both buttons of a safe call Use_Safe_i_1. For i = 2, m_Safe_2_1 and m_Safe_2_2 both
            // call Use_Safe_2_1, the second starting hidden, so one handler serves the shut and
            // the open state.
            Set(counter, "m_Safe_" + i + "_1", Button("Safe_" + i + "_1", counter.transform, counter, "Use_Safe_" + i + "_1"));
            Set(counter, "m_Safe_" + i + "_2", Button("Safe_" + i + "_2", counter.transform, counter, "Use_Safe_" + i + "_1", false));
        }
        Set(counter, "m_Coin", Obj("Coin", counter.transform, false));

        Set(keypad, "m_Screw_1", Button("Screw_1", keypad.transform, keypad, "Set_Screw_1"));
        Set(keypad, "m_Screw_2", Button("Screw_2", keypad.transform, keypad, "Set_Screw_2"));
        var keypadCover = Collider(Button("Keypad_Cover", keypad.transform, keypad, "Set_CoverOpen"), 200, 200).Disabled();
        Set(keypad, "m_Cover", keypadCover);
        // Four digit displays, Num_0 to Num_3, drawn from the ten num sprites.
        Set(keypad, "m_NumList", List(4, i => Script<UI2DSprite>("Num_" + i, keypad.transform, false)));
        Set(keypad, "m_NumImageList", Sprites("num", 10));
        // Its keys, each a button, under the number panel the open cover shows.
        var keys = Obj("NumObj", keypad.transform, false);
        Set(keypad, "m_NumObj", keys);
        // Every public method of the keypad's type whose name starts with Touch_NumPad_ becomes a
        // key of the same name that calls it. Adding or renaming such a method therefore changes
        // the keys. Their order among siblings follows GetMethods, which is not a fixed order.
        foreach (var key in keypad.GetType().GetMethods())
            if (key.Name.StartsWith("Touch_NumPad_")) Button(key.Name, keys.transform, keypad, key.Name);
        Set(keypad, "m_ScreenNum", Obj("ScreenNum", keypad.transform, false));
        Set(keypad, "m_ScreenError", Script<UI2DSprite>("ScreenError", keypad.transform, false));
        Set(keypad, "m_ScreenOpen", Obj("ScreenOpen", keypad.transform, false));
        Set(keypad, "m_AnimationCurve", Rise());
    }
}
