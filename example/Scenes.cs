// The host's part: a builder for each scene the game loads, standing in for the scene files.
// Each makes the scripts that scene holds and wires what the scripts need from each other; the
// engine stand-in gives the rest blank placeholders, and a scene's one script of a kind to the
// references of that kind.
using System;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using StandIn;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using static Build;

/// <summary>
/// Builds each scene and the two shared prefabs from code. Register pairs every scene name and
/// resource path with a builder delegate on Host, then lets Stages add the stage prefabs. Builders
/// make objects with the Build helpers and hand scripts their references, directly for public
/// fields and through Set by field name otherwise. The two entry scenes also build the managers.
/// Resources.Load inside a builder only finds a prefab because Register has already run, since
/// Program calls it before loading the first scene. Shared pieces such as ShopAsk, Shop and
/// Inventory are built fresh by each scene that uses them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program loads this scene first, and its builder makes the managers before PermissionCheck.
    /// </summary>
    public const string First = "Scene_Permission";
    public const string FirstLogoLoading = "Scene_LogoLoading";

    public static void Register()
    {
        Host.RegisterScene(First, () => { Managers(); Script<PermissionCheck>("PermissionCheck"); });
        // This scene builds the managers as well, so a start that enters here instead of at First
        // still has them.
        Host.RegisterScene(FirstLogoLoading, () => { Managers(); Script<LogoLoading>("LogoLoading"); });
        Host.RegisterScene("Scene_Logo", () => Script<Logo>("Logo"));
        Host.RegisterScene("Scene_Title", Title);
        Host.RegisterScene("Scene_Chapter", Chapter);
        Host.RegisterScene("Scene_StageSelect", StageSelect);
        Host.RegisterScene("Scene_Loading", () => Script<LoadingManager>("LoadingManager"));
        Host.RegisterScene("Scene_InGame", InGame);
        // Only the delegates are stored here; HintPrefab and AchivementsBarPrefab run when
        // Resources.Load asks for their path.
        Host.RegisterResource("Prefab/Hint", HintPrefab);
        Host.RegisterResource("Prefab/AchivementsBar", AchivementsBarPrefab);
        Stages.Register();
    }

    // ---------- the first scene: the managers kept across scenes ----------

    static void Managers()
    {
        // m_Mixer and the three BGM clips go through Set by name, while the audio sources and SE
        // list are public and are assigned directly.
        var sound = Script<SoundManager>("SoundManager");
        var mixer = new AudioMixer("Mixer");
        Set(sound, "m_Mixer", mixer);
        Set(sound, "m_BGM_MainMenu", new AudioClip("BGM_MainMenu"));
        Set(sound, "m_BGM_InGame", new AudioClip("BGM_InGame"));
        Set(sound, "m_BGM_GameOver", new AudioClip("BGM_GameOver"));
        sound.m_BGM_AudioSource = Script<AudioSource>("BGM", sound.transform);
        // Eight effect sources named SE_0 to SE_7, each a child of the SoundManager object.
        sound.m_SE_AudioSourceList = List(8, i => Script<AudioSource>("SE_" + i, sound.transform));
        sound.m_SE_Common_AudioClipList = new List<AudioClip>();
        // Enum.GetNames returns names in order of their values, so when eSE counts from 0, the
        // clip at index i is named as the value i.
        foreach (var name in Enum.GetNames(typeof(COMMON.eSE))) sound.m_SE_Common_AudioClipList.Add(new AudioClip(name));

        Script<AndroidButton_Manager>("AndroidButton_Manager");
        Script<AdsManager>("AdsManager");
        Script<IAPManager>("IAPManager");
        Script<GameCenterManager>("GameCenterManager");
    }

    static Camera MainCamera(string name = "Main Camera")
    {
        // The tag is the one Unity's Camera.main looks for. A z of -10 puts the camera in front of
        // the z = 0 plane where the stage objects sit.
        var cam = Script<Camera>(name);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    static SpriteRenderer Black(Transform parent = null)
    {
        // Opaque black, with alpha 1, at the origin of its parent, or of the scene when there is
        // none.
        var black = Script<SpriteRenderer>("Black", parent);
        black.color = new Color(0, 0, 0, 1);
        return black;
    }

    // ---------- logo, title, chapter ----------

    static void Title()
    {
        var cam = MainCamera();
        var title = Script<Title>("Title");
        Set(title, "m_MainCamera", cam);
        Set(title, "m_Black", Black());
        // A straight line from (0, 0) to (1, 1): the curve's value equals its time.
        Set(title, "m_AnimationCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
    }

    static void Chapter()
    {
        var cam = MainCamera();
        var ui = Obj("UI Root").transform;
        var bg = Script<Select_Chapter>("BG");
        Set(bg, "m_MainCamera", cam);
        Set(bg, "m_Black", Black());
        // -0f is just 0; Chapter_2 sits 284 units to the right of Chapter_1, at the same height of
        // 43.
        Set(bg, "m_Chapter_1", Obj("Chapter_1", ui, -0f, 43f).transform);
        Set(bg, "m_Chapter_2", Obj("Chapter_2", ui, 284f, 43f).transform);
        // The chapter scene holds the yes/no dialog but no shop.
        ShopAsk(ui);
    }

    // ---------- popups shared by the menu and in-game scenes ----------

    // The yes/no dialog, its Yes button and its controller.
    static ShopAskPopupController ShopAsk(Transform ui)
    {
        // The controller and the popup are siblings under the UI root. The popup starts hidden
        // with the Hide clip that Build.Popup gives it, and its Text label sits under its own
        // Text_Panel.
        var ask = Script<ShopAskPopupController>("ShopAskPopupController", ui);
        var popup = Popup<UI_Popup_Base>("ShopAskPopup", ui);
        Set(ask, "m_UI_Popup_Base", popup);
        Set(ask, "m_Text", Label("Text", popup.transform, true));
        Button("Yes", popup.transform, ask, "Set_Yes");
        return ask;
    }

    // The shop: its controller, its popup (coins, stamina, HP tabs) and the purchase dialog.
    static Shop_Controller Shop(Transform ui)
    {
        // Each call also makes a new ShopAsk, so a scene that calls Shop gets exactly one yes/no
        // dialog from it.
        var shop = Script<Shop_Controller>("Shop_Controller", ui);
        var popup = Popup<Shop_Popup>("ShopPopup", ui);
        Set(shop, "m_ShopPopup", popup);
        Set(shop, "m_Hp_Price", Label("Hp_Price", popup.transform));
        Set(shop, "m_Spine_FreeCoin", Obj("Spine_FreeCoin", popup.transform));
        // BuyLoading starts inactive, and the controller is given its GameObject rather than the
        // script.
        Set(shop, "m_BuyLoading", Script<UI_Popup_BuyLoding>("BuyLoading", ui, false).gameObject);
        Set(shop, "m_ShopAskPopupController", ShopAsk(ui));
        return shop;
    }

    // The achievements, settings and tutorial popups and the stage map's buttons that show them;
    // the settings relabel the stage page's start button too.
    static void MenuPopups(Transform ui, UILabel startButton)
    {
        var achivements = Popup<Achivements_Popup>("Achivements_Popup", ui);
        Button("Menu_Achivements", ui, achivements, "Show_Popup");
        // Resources.Load here runs the registered AchivementsBarPrefab, which returns a new bar
        // object.
        Set(achivements, "m_AchivementObject", Resources.Load("Prefab/AchivementsBar"));
        Set(achivements, "m_UICenter", Obj("Center", achivements.transform).transform);

        var setting = Popup<Setting_Popup>("Setting_Popup", ui);
        // Two sprites each, named BGM_0 and BGM_1, then SE_0 and SE_1. The language list holds one
        // sprite for each value of COMMON.Language.
        Set(setting, "m_BGM_SpriteList", Sprites("BGM", 2));
        Set(setting, "m_SE_SpriteList", Sprites("SE", 2));
        Set(setting, "m_Language_SpriteList", Sprites("Language", Enum.GetValues(typeof(COMMON.Language)).Length));
        // This label is the same UILabel given to Chapter_Detail_Controller, so both scripts write
        // to one text.
        Set(setting, "m_Text_StartButton", startButton);
        Button("Menu_Setting", ui, setting, "Show_Popup");

        // The tutorial popup is reachable only through this button; no other script here is given
        // it.
        Button("Menu_Help", ui, Popup<Tutorial_Popup>("Tutorial_Popup", ui), "Show_Popup");
    }

    static void StageSelect()
    {
        // This camera is not handed to any script in this scene.
        MainCamera();
        var ui = Obj("UI Root").transform;
        var manager = Script<StageSelectManager>("StageSelectManager");
        Set(manager, "m_Black", Black());
        Set(manager, "m_Chapter_1_Stage", ChapterMap(1, ui));
        Set(manager, "m_Chapter_2_Stage", ChapterMap(2, ui));
        Set(manager, "m_Spine_StartStamina", Skeleton("Spine_StartStamina", ui, false));

        var detail = Script<Chapter_Detail_Controller>("Chapter_Detail_Controller", ui);
        // StageDetail_0 to StageDetail_19: one for each of the 20 stages that Stages registers.
        Set(detail, "m_DetailBG_List", Sprites("StageDetail", 20));
        Set(detail, "m_Spine_Page", Skeleton("Spine_Page", ui, false));
        var startButton = Label("Text_StartButton", detail.transform);
        Set(detail, "m_Text_StartButton", startButton);

        // These three counters get no references here.
        Script<Menu_Stamina>("Menu_Stamina", ui);
        Script<Menu_Coin>("Menu_Coin", ui);
        Script<Menu_Hp>("Menu_Hp", ui);
        Shop(ui);
        MenuPopups(ui, startButton);
    }

    // A chapter's stage map: hidden until StageSelectManager shows it, with a button a stage.
    static GameObject ChapterMap(int chapter, Transform ui)
    {
        // The map starts inactive. Its buttons are numbered 1 to 10 inside each chapter, so
        // Stage_2_3 carries m_StageNum 3, not 13.
        var map = Obj("Chapter_" + chapter + "_Stage", ui, false);
        for (int i = 1; i <= 10; i++)
        {
            var button = Script<Stage_Button>("Stage_" + chapter + "_" + i, map.transform);
            Set(button, "m_StageNum", i);
            // The Lock child starts active under every stage button.
            Set(button, "m_Lock", Obj("Lock", button.transform));
        }
        return map;
    }

    static GameObject HintPrefab()
    {
        // The prefab's root is itself a button whose click calls the Hint's Buy. It carries two
        // cover sprites, HintCover_0 and HintCover_1, and a hidden ClearMark.
        var hint = Script<Hint>("Hint");
        hint.gameObject.Add<UIButton>().onClick.Add(new EventDelegate(hint, "Buy"));
        Set(hint, "m_Hint_CoverSpriteList", Sprites("HintCover", 2));
        Set(hint, "m_Hint_ClearMark", Obj("ClearMark", hint.transform, false));
        return hint.gameObject;
    }

    static GameObject AchivementsBarPrefab()
    {
        var bar = Script<AchivementsBar>("AchivementsBar");
        // The reward button starts inactive and calls Get_Reward on the bar that owns it.
        Set(bar, "m_Reward_Button", Button("Reward_Button", bar.transform, bar, "Get_Reward", false));
        Set(bar, "m_Reward_Clear_Text", Script<UILabel>("Reward_Clear_Text", bar.transform, false));
        Set(bar, "m_SpineReward", Skeleton("SpineReward", bar.transform, false));
        return bar.gameObject;
    }

    // ---------- the in-game scene ----------

    static void InGame()
    {
        // NGUI's UI Root scales its children by 2 / screen height and its camera sees 1 unit up and
        // down, so a popup's local pixel is a pixel of the 1280 x 720 screen.
        var ui = Obj("UI Root").transform;
        // 2 / 720 is about 0.00278, so a child 360 local pixels above the root sits 1 unit up, at
        // the top edge of the UI camera's view.
        ui.localScale = Vector3.one * (2f / 720);
        var uiCamera = Script<Camera>("Camera", ui); // popups find the UI camera by this name
        uiCamera.orthographicSize = 1;

        var cam = MainCamera();
        // A half-height of 7.4 shows 14.8 units vertically, which is about 26.3 units across at
        // 1280 x 720. That is less than the 35 units between rooms in Stage.InRoom, so only one
        // room is in view at a time.
        cam.orthographicSize = 7.4f;
        var pro = cam.gameObject.Add<ProCamera2D>();
        var rooms = cam.gameObject.Add<ProCamera2DRooms>();
        // Four rooms, with the IDs Room1 to Room4.
        for (int i = 1; i <= 4; i++) rooms.Rooms.Add(new Room { ID = "Room" + i });
        var bounds = cam.gameObject.Add<ProCamera2DNumericBoundaries>();
        var camera = cam.gameObject.Add<InGame_CameraController>();
        Set(camera, "m_UICamera", uiCamera);
        var target = Obj("CameraTarget");
        // The y of 0.4 matches the offset in Stage.InRoom, so room 1's centre is where the camera
        // first looks.
        target.transform.localPosition = new Vector3(0, 0.4f, 0);
        pro.AddCameraTarget(target.transform);

        var manager = Script<InGameManager>("InGameManager");
        manager.m_InGameStart = Skeleton("InGameStart", ui, false);
        manager.m_InGameClear = Skeleton("InGameClear", ui, false);

        var stage = Script<StageManager>("StageManager");
        stage.m_UIRoot = ui;
        // This matches the 20 stage prefabs that Stages.Register makes.
        stage.m_MaxStage = 20;
        stage.m_ProCamera2DRooms = rooms;

        var touch = Script<TouchController>("TouchController");
        touch.m_UICamera = uiCamera;
        // The touch marker carries both TouchHand and a skeleton on one object.
        var hand = Obj("Touch");
        hand.Add<TouchHand>();
        hand.Add<Spine.Unity.SkeletonAnimation>();
        touch.m_Touch = hand.transform;
        var useItem = Obj("Touch_UseItem", null, false);
        useItem.Add<SpriteRenderer>();
        // The controller gets the Animator on an inactive object that also holds a SpriteRenderer.
        touch.m_Touch_UseItem = useItem.Add<Animator>();

        var change = Script<ChangeRoom>("ChangeRoom");
        var changeClip = change.gameObject.Add<Animator>();
        // Two events on the same clip fire in time order: MoveRoom at 0.25 s, then MoveRoomEnd at
        // 0.5 s.
        changeClip.AddEvent("ChangeRoom", 0.25f, "MoveRoom");
        changeClip.AddEvent("ChangeRoom", 0.5f, "MoveRoomEnd");
        Set(change, "m_ProCamera2DNumericBoundaries", bounds);

        var data = Script<InGame_DataList>("InGame_DataList");
        Set(data, "m_InvenItemList", Items.Sprites());
        Set(data, "m_ObservItemList", Items.Sprites());

        // Built before UI_GetItem and the menus, which add further children under the same UI
        // root.
        Inventory(ui);

        var getItem = Script<UI_GetItem>("UI_GetItem", ui);
        getItem.gameObject.Add<Animator>();
        // The screen-wide collider that closes a found item, on only while one is shown.
        var close = Collider(Button("CloseCollider", getItem.transform, getItem, "Set_Get_ItemEnd"), 1280, 720);
        close.enabled = false;
        Set(getItem, "m_CloseCollider", close);

        var menu = Script<RightTop_Menu>("RightTop_Menu", ui);
        // The god hand button starts inactive, and its click calls Show_GodHandPopup on the menu
        // itself.
        menu.m_GodHandOn = Button("GodHandOn", menu.transform, menu, "Show_GodHandPopup", false);
        menu.m_GodHandOnFree = Obj("GodHandOnFree", menu.transform, false);
        menu.m_Close = Obj("Close", menu.transform, false);

        var hintPopup = Popup<UI_Popup_Base>("HintPopup", ui);
        // The hint button only shows HintPopup; the hints themselves come from Hint_Controller.
        menu.m_Hint = Button("HintButton", menu.transform, hintPopup, "Show_Popup");
        var hints = Script<Hint_Controller>("Hint_Controller", ui);
        Set(hints, "m_HintObject", Resources.Load("Prefab/Hint"));
        // This Center object is made inside HintPopup, so it is hidden and shown along with that
        // popup.
        Set(hints, "m_UICenter", Obj("Center", hintPopup.transform).transform);
        var hintAsk = Script<HintAskPopupController>("HintAskPopupController", ui);
        // It is built like ShopAsk, with an extra CoinText label on its own panel, and its Yes
        // button calls Set_BuyHint.
        var hintAskPopup = Popup<UI_Popup_Base>("HintAskPopup", ui);
        Set(hintAsk, "m_UI_Popup_Base", hintAskPopup);
        Set(hintAsk, "m_Text", Label("Text", hintAskPopup.transform, true));
        Set(hintAsk, "m_CoinText", Label("CoinText", hintAskPopup.transform, true));
        Button("Yes", hintAskPopup.transform, hintAsk, "Set_BuyHint");

        var damage = Script<DamageController>("DamageController", ui);
        // Six damage skeletons, Damage_0 to Damage_5, all inactive.
        Set(damage, "m_SpineDamageList", List(6, i => Skeleton("Damage_" + i, damage.transform, false)));
        var hp = Script<InGame_HpController>("InGame_HpController", ui);
        var gameOver = Script<InGame_GameOver>("InGame_GameOver", ui, false);
        // The HP controller gets the game-over object, which starts inactive along with both of
        // its children.
        Set(hp, "m_InGame_GameOver", gameOver.gameObject);
        Set(gameOver, "m_GameOverObj", Obj("GameOverObj", gameOver.transform, false));
        Set(gameOver, "m_ContinueButton", Obj("ContinueButton", gameOver.transform, false));

        var pause = Popup<Pause_Popup>("Pause_Popup", ui);
        Set(manager, "m_Pause_Popup", pause);

        Script<Menu_Stamina>("Menu_Stamina", ui);
        Script<Menu_Coin>("Menu_Coin", ui);
        Script<Menu_Hp>("Menu_Hp", ui);
        Shop(ui);
        // This runs last because it needs the ProCamera2D and its camera target made above.
        Timeline(pro, target.transform);
    }

    // The in-game timeline: a track bound to the camera, whose clips add a target that stays with
    // the camera's own target (so the view does not move) at 6 s and remove it at 8 s.
    static void Timeline(ProCamera2D pro, Transform cameraTarget)
    {
        // A child at local zero of the camera target, so it follows that target wherever it moves.
        var target = Obj("TimelineTarget", cameraTarget).transform;
        var timeline = new TimelineAsset();
        var track = timeline.CreateTrack<PC2DAddOrRemoveCameraTargetTrack>();
        void Clip(double start, PC2DAddOrRemoveCameraTarget action)
        {
            var clip = track.CreateClip<PC2DAddOrRemoveCameraTargetClip>();
            clip.start = start;
            // Each clip lasts one second; the add clip runs from 6 to 7 s and the remove clip from
            // 8 to 9 s.
            clip.duration = 1;
            var asset = (PC2DAddOrRemoveCameraTargetClip)clip.asset;
            asset.cameraTarget.defaultValue = target;
            asset.template.action = action;
        }
        Clip(6, PC2DAddOrRemoveCameraTarget.AddCameraTarget);
        Clip(8, PC2DAddOrRemoveCameraTarget.RemoveCameraTarget);
        var director = Script<PlayableDirector>("Timeline");
        director.playableAsset = timeline;
        // Binding the track to the ProCamera2D is what lets its clips change that camera's
        // targets.
        director.SetGenericBinding(track, pro);
    }

    // The inventory: its panel (child 0, hidden until shown) with the normal and secret slots,
    // each slot's child sprite named "Empty" while the slot is free.
    static void Inventory(Transform ui)
    {
        // Built by hand rather than through Build.Popup, because the controller stays active and
        // hides only its Panel. The Panel is its first child, and Program checks that child to
        // tell whether the inventory is shown.
        var inven = Script<Inventory>("InventoryController", ui);
        var clip = inven.gameObject.Add<Animator>();
        clip.AddEvent("Hide", HideClip, "Hide_Popup_End");
        var panel = Obj("Panel", inven.transform, false).transform;
        Func<string, int, bool, Inven_Slot> slot = (name, i, secret) =>
        {
            var s = Script<Inven_Slot>(name + "_" + i, panel);
            s.m_isSecret_Item = secret;
            // Every slot starts with an inactive child named Empty.
            Script<SpriteRenderer>("Empty", s.transform, false);
            return s;
        };
        inven.m_Spine_Back = Skeleton("Spine_Back", panel);
        // Twelve normal slots, Slot_0 to Slot_11, and four secret ones, SecretSlot_0 to
        // SecretSlot_3, all under the Panel.
        inven.m_SlotList = List(12, i => slot("Slot", i, false));
        inven.m_SecretSlotList = List(4, i => slot("SecretSlot", i, true));
        inven.m_SelectEffectList = List(2, i => Skeleton("SelectEffect_" + i, panel, false).gameObject);
        // The inventory button sits under the UI root, outside the Panel, so it stays active while
        // the Panel is hidden.
        inven.m_InvenButtonUI2DSprite = Script<UI2DSprite>("InvenButton", ui);
        inven.m_InvenButtonUI2DSprite.gameObject.Add<UIButton>();
        inven.m_UseItemAni = Obj("UseItemAni", ui, false);
    }
}
