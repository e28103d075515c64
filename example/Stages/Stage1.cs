// Stage 1 (chapter 1, stage 1): a living room and a bathroom. The TV shows the wardrobe's number,
// the picture frame hides a finger lock with the key to the bathroom, the bathroom holds the
// pendants for the wardrobe's inner lock and its key opens the exit. The bird guards the secret
// card and takes the worm that watering the sand brings up.
using UnityEngine;
using static Build;

public static partial class Stages
{
    static void Stage1(Stage s)
    {
        // ---------- room 1 ----------
        var remocon = s.Item("s1_remocon_2", 1, -8, -1.5f);
        s.Object<Obj_Normal_repeat>("tvdrawer_1", 1, -8, -3, 2, 1.5f).Hides(remocon);
        s.Object<Obj_Normal_repeat>("Tv_Off", 1, -8, 1.5f, 3, 2);
        s.Object<Obj_Normal_repeat>("drawer1_1", 1, 2, -3, 2, 1.5f).Hides(s.Item("s1_razor", 1, 2, -1.5f));
        s.Object<Obj_Normal_repeat>("drawer2_1", 1, 5, -3, 2, 1.5f).Hides(s.Item("s1_powder", 1, 5, -1.5f));
        s.Object<Obj_Normal_repeat>("mat1_1", 1, 0, -5.5f, 3, 1).Hides(s.Item("s1_pendant1", 1, 0, -4.3f));
        s.Door("Door_Room1", 1, 9, 0, "Next", 2);
        s.Door("Door_Clear", 1, -11, 0, "Clear");

        // The wardrobe: a number lock, then an inner lock with three pendant slots and the exit key.
        var wardrobe = s.Popup<S1_PuzzlePopup_1>("wardrobe_door_1", 1, -3, 0, 3, 6);
        var keyLock = s.Object<S1_KeyLock>("wardrobe_keylock", 1, -3, 3.5f);
        Set(keyLock, "m_SpriteRenderer", keyLock.gameObject.Add<SpriteRenderer>());
        s.Opener().Affects(keyLock.gameObject);
        // The number lock's four wheels and its lock are buttons until it opens on the inner lock,
        // whose cover the pendants open.
        wardrobe.m_NumLockObj = Obj("NumLock", wardrobe.transform);
        wardrobe.m_NumList = List(4, i => Button("Num_" + i, wardrobe.m_NumLockObj.transform, wardrobe, "Touch_NumPad_" + (i + 1)).Add<UI2DSprite>());
        wardrobe.m_NumImageList = Sprites("num", 10);
        Button("Lock", wardrobe.m_NumLockObj.transform, wardrobe, "Use_Lock");
        wardrobe.m_KeyLockObj = Obj("KeyLock", wardrobe.transform, false);
        wardrobe.m_KeyLockCover = Button("KeyLockCover", wardrobe.m_KeyLockObj.transform, wardrobe, "Use_KeyLock");
        wardrobe.m_KeyLock_PendantList = List(3, i =>
        {
            var pendant = Part<Obj_Normal>("pendant" + (i + 1), wardrobe.m_KeyLockObj.transform);
            Set(pendant, "m_ObjSpriteOn", Sprite("s1_pendant" + (i + 1)));
            // The second slot's button tells the wardrobe too, which covers the lock outside.
            if (i == 1) pendant.Calls(wardrobe, "Set_Pandent2");
            return pendant.gameObject.Add<UI2DSprite>();
        });
        wardrobe.m_KeyLockOpen = Obj("KeyLockOpen", wardrobe.m_KeyLockObj.transform, false);
        PopupItem("s1_key3", wardrobe.m_KeyLockOpen.transform, true);

        // The picture frame: the razor, used on the frame, cuts its picture; the powder shows the
        // fingerprints on the nine buttons (1, 3, 5, 6, 8); its door, opened, holds the bathroom key.
        var frame = s.Popup<S1_PuzzlePopup_2>("frame_1", 1, 2, 3, 2, 2);
        s.Opener().Affects(s.Shown("frame_cut", 1, 2, 3, false), s.Shown("frame_open", 1, 2, 3, false), s.Shown("frame_key", 1, 2, 3, false));
        var bg = Part<Obj_ActiveChild>("frame_p_bg2", frame.transform).Off();
        Obj("frame_p_bg2_cut", bg.transform, false);
        Set(bg, "b_activeChild", true);
        frame.Calls(frame, "Use_Lazor");
        frame.m_ButtonList = List(9, i => Part<UI2DSprite>("Button_" + (i + 1), frame.transform).Calls(frame, "Set_TouchButton_" + (i + 1)));
        frame.m_ButtonFingerList = List(5, i => Obj("Finger_" + i, frame.transform, false));
        frame.m_PuzzleDoor = Button("PuzzleDoor", frame.transform, frame, "Open_Door");
        frame.m_OpenDoor = Obj("OpenDoor", frame.transform, false);
        PopupItem("s1_key1", frame.m_OpenDoor.transform, true).Calls(frame, "Get_Key");

        // ---------- room 2 ----------
        s.Door("Door_Room2", 2, -11, 0, "Prev", 1);
        s.Object<Obj_Normal_repeat>("toilet_1", 2, -6, -2, 2, 2).Hides(s.Item("s1_pendant3", 2, -6, 0));
        s.Object<Obj_Normal_repeat>("mat2_1", 2, 0, -5.5f, 3, 1).Hides(s.Item("s1_spanner_2", 2, 0, -4.3f));
        var drawerLock = s.Object("Room2_drawer_lock", 2, 5, -2.5f).Add<SpriteRenderer>();
        drawerLock.enabled = false;
        s.Object<Obj_Normal_repeat>("Room2_drawer_1", 2, 5, -3.5f, 2, 1.5f).Affects(drawerLock.gameObject).Hides(s.Item("s1_pendant2", 2, 5, -1.5f));
        s.Item("s1_sprinkling_1", 2, 3, -5);

        // The faucet: the spanner turns it and frees the key stuck in it; its water fills the can.
        var faucet = s.Popup<S1_Popup_2>("faucet_1", 2, -2, 2, 2, 2);
        var key2 = PopupItem("s1_key2", faucet.transform, true);
        var turn = Part<Obj_ActiveChild>("faucet_p_key2_1", faucet.transform).Off().Hides(key2);
        Obj("faucet_p_turned", turn.transform, false);
        Set(turn, "b_activeChild", true);
        Obj("faucet_key2", faucet.transform);
        PopupItem("s1_sprinkling_2", faucet.transform, true);

        // The bird: it pecks unless fed the worm that the watered sand brings up, then lets the
        // secret card be taken.
        var bird = s.Popup<S1_Popup_1>("bird_1", 2, 8, 2, 2, 2, "Room1_Popup_1");
        bird.m_Bird = Button("Bird", bird.transform, bird, "Select_Bird").Add<Spine.Unity.SkeletonAnimation>();
        bird.m_Bird.loop = true;
        bird.m_Bird.AnimationName = "ani_2_1";
        bird.m_BoxCollider2D = Collider(bird.m_Bird.gameObject, 100, 100);
        var card = PopupItem("c1_hidden_card", bird.transform, true);
        Set(card, "b_isSecretItem", true);
        bird.m_CardBox = card.GetComponent<BoxCollider2D>();
        bird.m_CardBox.enabled = false;
        var worm = Script<S1_EarthWorm>("EarthWorm", bird.transform, false);
        worm.m_BoxCollider2D = PopupItem("s1_worm", worm.transform, true).GetComponent<BoxCollider2D>();
        var sand = Part<Obj_ActiveChild>("Sand", bird.transform).Off().Affects(worm.gameObject);
        Obj("Sand_wet", sand.transform, false);
        Set(sand, "b_activeChild", true);
    }
}
