/*
 * Runs a touchable door: on each touch it decides, by the current stage number and the
 * GameObject's exact name, whether the touch is accepted, then moves between rooms, unlocks with
 * the held item, or completes the stage. Find calls IsCanFind once and then branches on the
 * serialized Direction. The state is two flags: m_isOpen marks the door as unlocked, and the
 * active state of child 0 marks it as visibly opened. A Next or Clear door usually takes three
 * touches: unlock, open (DoorOpen), then travel or clear. Clearing writes progress keys through
 * DataManager and updates entries of COMMON.Common.Shared.m_StageDataList, while a refused touch
 * only plays a stage-specific sound.
 */
using System.Text;
using UnityEngine;

public class Obj_Door : Obj
{
    /// <summary>
    /// Selects the branch Find takes. Prev travels at once with no lock. Next unlocks, opens and
    /// then travels. Clear and SecretClear share the completion path and differ only in which stage
    /// they open next, achievement 10, and the flag passed to Set_Spine_StageClear.
    /// </summary>
    private enum Direction { Prev, Next, Clear , SecretClear}

    /// <summary>
    /// Set in the inspector for each door instance. Find switches on it after IsCanFind accepts the
    /// touch, so a wrong value sends the door down a different flow even when the name matches.
    /// </summary>
    [SerializeField] private Direction direction;
    private bool m_isDead;
    /// <summary>
    /// The unlocked flag, read through IsOpen. It is kept apart from the child-0 active state,
    /// which IsDoorOpen reads. Because of that, a door can be unlocked but not yet visibly open,
    /// and the next touch then runs DoorOpen instead of travelling.
    /// </summary>
    private bool m_isOpen = false;

    /// <summary>
    /// While this is true, IsCanFind returns false before any stage check, so every touch is
    /// refused and only the lock sound branch in Find runs. The lever methods and
    /// Set_IsPuzzle_UnLock change it.
    /// </summary>
    [SerializeField] private bool m_isPuzzleLock; //퍼즐(레버) 관련 여부.

    /// <summary>
    /// Room index handed to ChangeRoom.Shared.Set_MoveNextRoom when a Prev or Next door travels; it
    /// is public so each door instance can point at its own room.
    /// </summary>
    public int m_MoveRoomNum = 1;

    //========================================================================

    private StringBuilder m_Sb = new StringBuilder();

    //---------------------- 마녀 스테이지 ----------------------
    public void Set_IsPuzzle_UnLock() {
        // Clears only the lock flag. Unlike Set_Lever_Open, it leaves the sprite and child 0 as
        // they are, so the door still has to go through its normal unlock and open touches.
        m_isPuzzleLock = false;
    }
    public bool Get_IsPuzzle_UnLock() {
        // Returns the lock flag itself, so true means the door is still locked and IsCanFind will
        // refuse touches.
        return m_isPuzzleLock;
    }
    /// <summary>
    /// Besides clearing the lock, this hides the sprite and activates child 0, so IsDoorOpen
    /// becomes true. m_isOpen is not set, so on a Next door the next touch still runs the unlock
    /// branch (setting m_isOpen), and the touch after that travels.
    /// </summary>
    public void Set_Lever_Open() {
        m_isPuzzleLock = false;
        if (IsCanEnableSprite()) {
            EnableSprite(false);
        }
        transform.GetChild(0).gameObject.SetActive(true);
    }
    public void Set_Lever_Close() {
        // Mirror of Set_Lever_Open: locks the door, shows the sprite and deactivates child 0.
        // m_isOpen is left unchanged, so re-opening the lever later restores the earlier unlock
        // state.
        m_isPuzzleLock = true;
        if (IsCanEnableSprite()) {
            EnableSprite(true);
        }
        transform.GetChild(0).gameObject.SetActive(false);
    }

    //---------- Find 관련.
    /// <summary>
    /// Stage에 따라 Find에서 이루어지는 일을 다르게 지정을 해준다.
    /// </summary>

    protected override bool IsCanFind() {
        // Checking the lock first also keeps the side effects below (stage 4 damage, stage 12 ball
        // placement) from running while the door is lever-locked.
        if (m_isPuzzleLock) return false;

        // Most branches follow the pattern IsOpen() || holding a key item, so the key is needed
        // only for the first, unlocking touch. After that, m_isOpen alone lets the door through.
        // Any stage or name that only reaches a break falls through to the final return true.
        switch (InGameManager.CurStage) {
            case 1:
                if (name.Equals("Door_Room1")) {
                    // Example: in stage 1, the first touch on Door_Room1 while holding s1_key1
                    // returns true. Find then sets m_isOpen and removes the key, so later touches
                    // pass through IsOpen() without any item.
                    return IsOpen() || Inventory.Shared.IsUsingItem("s1_key1");
                }
                else if (name.Equals("Door_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s1_key3");
                }
                break;
            case 2:
                if (name.Equals("Door_Room1")) {
                    // In stage 2, Door_Room1 is refused while affectedObjs[0] is inactive. Once
                    // that object is active, the branch falls through to return true, so no item
                    // is required.
                    if (!affectedObjs[0].activeSelf) return false;
                }
                else if (name.Equals("Door_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s2_machin_key");
                }
                break;
            case 4:
                if (name.Equals("Door_Room1")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s4_key");
                }
                else if (name.Equals("SawToothedWheel")) {
                    // When affectedObjs[0] is inactive, touching this object plays a sound and
                    // deals damage, and the touch is refused. The IsDamage check stops damage
                    // from stacking while the damage effect is already showing.
                    if (affectedObjs[0].activeSelf) return true;
                    else {
                        if (!DamageController.IsDamage) {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);
                            DamageController.GetInstance().Show_DamageType_1(0, null);
                        }
                        return false;
                    }
                }
                break;
            case 5:
                if (name.Equals("Door_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s5_key2");
                }
                break;
            case 6:
                if (name.Equals("Door_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s6_key2");
                }
                break;
            case 7:
                if (name.Equals("Door_Room2")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s7_storge_key");
                }
                break;
            case 8:
                if (name.Equals("Door_SecretClear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("c1_hidden_key");
                }
                else if (name.Equals("Door_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s8_door_key");
                }
                break;  
            case 9:
                if (name.Equals("Door_Room1")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s9_key1");
                }
                else if (name.Equals("Door_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s9_key2");
                }
                break;
            case 10:
                if (name.Equals("Door_Room1")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s10_gun_2");
                }
                else if (name.Equals("Door_Room2_2_Clear")) {
                    // Marking the door unlocked here lets the touch skip the item step. Find sees
                    // IsOpen() true on this same touch and goes straight to DoorOpen (or to travel
                    // or clear once child 0 is active).
                    m_isOpen = true;
                }    
                break;
            case 12:
                if (name.Equals("Door_SecretClear")) {
                    m_isOpen = true;
                }
                else if (name.Equals("Door_Room1_Clear")) {
                    // Each of the three balls fills only its own empty slot and is consumed when
                    // placed. This plays the sound, clears the held-item touch sprite, and removes
                    // the item from the inventory. A touch holding an unrelated item changes
                    // nothing.
                    if (!affectedObjs[0].activeSelf && Inventory.Shared.IsUsingItem("s2_redball")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
                        affectedObjs[0].SetActive(true);
                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                        Inventory.Shared.RemoveUsingItem();
                    }
                    if (!affectedObjs[1].activeSelf && Inventory.Shared.IsUsingItem("s2_blueball")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
                        affectedObjs[1].SetActive(true);
                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                        Inventory.Shared.RemoveUsingItem();
                    }
                    if (!affectedObjs[2].activeSelf && Inventory.Shared.IsUsingItem("s2_yellowball")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
                        affectedObjs[2].SetActive(true);
                        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                        Inventory.Shared.RemoveUsingItem();
                    }

                    // The door accepts a touch only when all three slots are active. Example: red
                    // and blue placed but yellow missing returns false, and Find plays the stage
                    // 12 refusal sound. m_isOpen is not set here, so Find's own unlock branch
                    // handles the first accepted touch.
                    if (affectedObjs[0].activeSelf && affectedObjs[1].activeSelf && affectedObjs[2].activeSelf) return true;
                    else return false;
                }
                break;
            case 13:
                if (name.Equals("Door_Room1")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s3__key1");
                }
                else if (name.Equals("Door_Room2")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s3_key2");
                }
                else if (name.Equals("Door_Room3_Clear")) {
                    // Same as the stage 10 clear door: the door counts as unlocked from the first
                    // accepted touch, so no key item is checked or consumed.
                    m_isOpen = true;
                }    
                break;
            case 14:
                if (name.Equals("Door_Room_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s4_key_2");
                }
                break;
            case 16:
                if (name.Equals("Door_Room1_1")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s6_nipper");
                }
                else if (name.Equals("Door_Room_Clear")) {
                    return IsOpen() || Inventory.Shared.IsUsingItem("s6_key");
                }
                break;
            // The case labels are out of numeric order, but a switch matches by value, so this has
            // no effect on which branch runs.
            case 15:
                if (name.Equals("Door_Room_Clear")) {
                    m_isOpen = true;
                }
                break;
            case 17:
                if (name.Equals("Door_Room_Clear")) {
                    // In stage 17 the clear door is accepted, and marked unlocked, only while
                    // affectedObjs[0] is active. If that object is later deactivated, touches are
                    // refused again even though m_isOpen stays true.
                    if (affectedObjs[0].activeSelf) {
                        m_isOpen = true;
                    }
                    else return false;
                }
                break;
        }
        // Default acceptance. Stages without a case here (such as 3, 11, 18, 19 and 20) accept
        // every touch unless the puzzle lock is set. For those stages, the refusal sounds in Find
        // play only through m_isPuzzleLock.
        return true;
    }

    /// <summary>
    /// Entry point for a touch. IsCanFind runs exactly once, before branching, so its side effects
    /// (damage, ball placement, setting m_isOpen) have already happened when the direction switch
    /// below reads IsOpen().
    /// </summary>
    public override void Find() {
        if (IsCanFind()) {
            switch (direction) {
                //======================================================================
                case Direction.Prev:
                    //모달일 경우.
                    if (COMMON.Common.Shared.m_isPopupAni) return;

                    // A Prev door travels on the first accepted touch with no unlock or open step.
                    // The m_isPopupAni return above blocks it while a popup animation runs, such
                    // as the stage 10 lock animation that LockAniEnd ends.
                    ChangeRoom.Shared.Set_MoveNextRoom(m_MoveRoomNum, false);

                    // Stage 7 extras: Door_Room4 sends Set_GasOff to affectedObjs[0], and the Next
                    // door Door_Room2_2 sends Set_GasOn. SendMessage looks the method up by name
                    // on that GameObject's components, so renaming the receiver method breaks this
                    // without a compile error.
                    switch (InGameManager.CurStage) {
                        case 7:
                            if (name.Equals("Door_Room4")) {
                                affectedObjs[0].SendMessage("Set_GasOff");
                            }
                            break;
                    }
                    break;
                //======================================================================
                case Direction.Next:
                    // Three-step flow: an unlocked door with child 0 inactive plays DoorOpen on
                    // this touch. Only once child 0 is active does a later touch call
                    // Set_MoveNextRoom.
                    if (IsOpen()) {
                        if (!IsDoorOpen()) {
                            DoorOpen();
                        }
                        else {
                            ChangeRoom.Shared.Set_MoveNextRoom(m_MoveRoomNum, false);

                            switch (InGameManager.CurStage) {
                                case 7:
                                    if (name.Equals("Door_Room2_2")) {
                                        affectedObjs[0].SendMessage("Set_GasOn");
                                    }
                                    break;
                            }
                        }
                    }
                    else {
                        // m_isOpen is set before the stage switch, so a Next door with no entry
                        // below still becomes unlocked on this touch, silently and without
                        // consuming anything. Only the doors listed remove the held item and play
                        // a sound.
                        m_isOpen = true;
                        //열쇠로 사용.
                        switch (InGameManager.CurStage) {
                            case 1:
                                if (name.Equals("Door_Room1")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 2:
                                if (name.Equals("Door_Room1")) {
                                    // Stage 2 Door_Room1 consumes no item on unlock. It only calls
                                    // EnableCollider(true), matching IsCanFind, which needs
                                    // affectedObjs[0] active rather than a key.
                                    EnableCollider(true);
                                }
                                break;
                            case 4:
                                if (name.Equals("Door_Room1")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
                                    //아이템 제거하기.
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 7:
                                if (name.Equals("Door_Room2")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 9:
                                if (name.Equals("Door_Room1")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem(); //아이템 제거하기.
                                    // Stage 9 additionally deactivates affectedObjs[0] when the
                                    // key is used, in the same touch that removes the item.
                                    affectedObjs[0].SetActive(false);
                                }
                                break;
                            case 10:
                                if (name.Equals("Door_Room1")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                                    // Setting m_isPopupAni blocks Prev doors until LockAniEnd
                                    // clears it. This touch consumes s10_gun_2 (the item IsCanFind
                                    // required), switches the skeleton on affectedObjs[0] to
                                    // ani_1_2, grants s10_gun_1 and clears hint 0.
                                    COMMON.Common.Shared.m_isPopupAni = true;
                                    var skel = affectedObjs[0].GetComponent<Spine.Unity.SkeletonAnimation>();
                                    skel.AnimationName = "ani_1_2";
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();

                                    UI_GetItem.GetInstance().Set_Get_Item("s10_gun_1");

                                    Hint_Controller.GetInstance().Set_HintClear(0);
                                    // Invoke finds LockAniEnd by its name string, so renaming that
                                    // method silently stops the animation change and leaves
                                    // m_isPopupAni set. The 0.5 s delay runs in scaled game time.
                                    Invoke("LockAniEnd", 0.5f);
                                }
                                break;
                            case 13:
                                if (name.Equals("Door_Room1")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem(); //아이템 제거하기.
                                }
                                else if (name.Equals("Door_Room2")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_37_s50);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem(); //아이템 제거하기.
                                }
                                break;
                            case 16:
                                if (name.Equals("Door_Room1_1")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                                    // Stage 16 Door_Room1_1 runs DoorOpen in the same touch that
                                    // unlocks it, so the very next touch travels instead of
                                    // opening. It also clears hint 6.
                                    DoorOpen();
                                    Hint_Controller.GetInstance().Set_HintClear(6);
                                }
                                break;
                        }
                    }
                    break;
                //======================================================================
                case Direction.Clear:
                case Direction.SecretClear:
                    // Clear and SecretClear use the same unlock, open and complete sequence as
                    // Next. The completion block below runs on every touch made after child 0 is
                    // active, not only the first.
                    if (IsOpen()) {
                        //-------------------------
                        if (!IsDoorOpen()) {
                            DoorOpen();
                        }
                        else {
                            //StageClear
                            m_Sb.Remove(0, m_Sb.Length);
                            // m_Sb is reused for every key, so it is emptied before each build.
                            // Example: chapter 2, stage 3 gives "Chapter_2_StageClearAni_3".
                            m_Sb.Append("Chapter_");
                            m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
                            m_Sb.Append("_StageClearAni_");
                            m_Sb.Append(COMMON.Common.Shared.m_SelectStage.ToString());
                            // Offset of the chapter's first entry in m_StageDataList, assuming ten
                            // stages per chapter. Example: chapter 2 gives 10, so stage 3 maps to
                            // index 10 + 3 - 1 = 12.
                            int _Select = (COMMON.Common.Shared.m_SelectChapter - 1) * 10;
                            string key = DataManager.Shard.Load_Data(m_Sb.ToString());
                            // A missing key means this stage has never been cleared, so the
                            // first-clear work runs only once. That work is writing the marker,
                            // setting m_IsClear, the stage achievement and the leaderboard score.
                            // Only the key's presence is tested here, not its stored value.
                            if (key == null) {
                                //저장.
                                DataManager.Shard.Save_Data(m_Sb.ToString(), System.Boolean.FalseString);                                
                                // The list entry is read into a local, changed, and written back
                                // to the same index. The index uses the same chapter offset:
                                // chapter 1, stage 4 is index 3.
                                var tempData = COMMON.Common.Shared.m_StageDataList[_Select + COMMON.Common.Shared.m_SelectStage - 1];
                                tempData.m_IsClear = true;
                                COMMON.Common.Shared.m_StageDataList[_Select + COMMON.Common.Shared.m_SelectStage - 1] = tempData;

                                GameCenterManager.GetInstance().Clear_Achivement_Stage();
                                GameCenterManager.GetInstance().Set_LeaderBoard_Score(3000L);
                            }

                            //Next Unlock
                            int _Select2 = COMMON.Common.Shared.m_SelectStage;
                            // _Select2 starts at the current stage. A normal clear moves it to the
                            // next stage, except for the listed stages (chapter 1: 6, 8, 9, 10;
                            // chapter 2: 7, 8, 9, 10). There it stays put, and the unlock step
                            // below targets the current stage itself. Example: chapter 1, stage 5
                            // gives 6; chapter 1, stage 8 stays 8.
                            if (direction == Direction.Clear) {
                                if (COMMON.Common.Shared.m_SelectChapter == 1) {
                                    if (COMMON.Common.Shared.m_SelectStage != 6 && COMMON.Common.Shared.m_SelectStage != 8
                                        && COMMON.Common.Shared.m_SelectStage != 9 && COMMON.Common.Shared.m_SelectStage != 10) {
                                        _Select2 = COMMON.Common.Shared.m_SelectStage + 1;
                                    }
                                }
                                else if (COMMON.Common.Shared.m_SelectChapter == 2) {
                                    if (COMMON.Common.Shared.m_SelectStage != 7 && COMMON.Common.Shared.m_SelectStage != 8
                                        && COMMON.Common.Shared.m_SelectStage != 9 && COMMON.Common.Shared.m_SelectStage != 10) {
                                        _Select2 = COMMON.Common.Shared.m_SelectStage + 1;
                                    }
                                }
                            }
                            else if (direction == Direction.SecretClear) {
                                // The secret exit maps to a fixed stage. Chapter 1: 2→6, 3→7, 4→9,
                                // 8→10. Chapter 2: 2→7, 4→8, 5→9, 6→10. Any other stage keeps its
                                // own number. Achievement 10 is added on every SecretClear
                                // completion touch, whatever the chapter.
                                if (COMMON.Common.Shared.m_SelectChapter == 1) {
                                    if (COMMON.Common.Shared.m_SelectStage == 2) {
                                        _Select2 = 6;
                                    }
                                    else if (COMMON.Common.Shared.m_SelectStage == 3) {
                                        _Select2 = 7;
                                    }
                                    else if (COMMON.Common.Shared.m_SelectStage == 4) {
                                        _Select2 = 9;
                                    }
                                    else if (COMMON.Common.Shared.m_SelectStage == 8) {
                                        _Select2 = 10;
                                    }
                                }
                                else if (COMMON.Common.Shared.m_SelectChapter == 2) {
                                    if (COMMON.Common.Shared.m_SelectStage == 2) {
                                        _Select2 = 7;
                                    }
                                    else if (COMMON.Common.Shared.m_SelectStage == 4) {
                                        _Select2 = 8;
                                    }
                                    else if (COMMON.Common.Shared.m_SelectStage == 5) {
                                        _Select2 = 9;
                                    }
                                    else if (COMMON.Common.Shared.m_SelectStage == 6) {
                                        _Select2 = 10;
                                    }
                                }
                                COMMON.Common.Shared.Add_Achivement_10();
                            }

                            // Guards the list index _Select + _Select2 - 1 so it stays within the
                            // chapter's ten entries. With the mappings above, _Select2 exceeds 10
                            // only if the current stage number already does.
                            if (_Select2 <= 10) {
                                m_Sb.Remove(0, m_Sb.Length);
                                m_Sb.Append("Chapter_");
                                m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
                                m_Sb.Append("_UnlockStage_");
                                m_Sb.Append(_Select2.ToString());
                                string key2 = DataManager.Shard.Load_Data(m_Sb.ToString());
                                // Load_StageData parses this key, so it is saved as true. The
                                // stage is opened once, and repeat clears leave the list
                                // untouched.
                                if (key2 == null) {
                                    DataManager.Shard.Save_Data(m_Sb.ToString(), System.Boolean.TrueString);
                                    // Example: chapter 1, stage 5 cleared normally builds
                                    // "Chapter_1_UnlockStage_6" and, if that key is new, sets
                                    // m_IsOpen on index 0 + 6 - 1 = 5.
                                    var tempData = COMMON.Common.Shared.m_StageDataList[_Select + _Select2 - 1];
                                    tempData.m_IsOpen = true;
                                    COMMON.Common.Shared.m_StageDataList[_Select + _Select2 - 1] = tempData;
                                }
                            }

                            //히든 아이템(히든 스테이지 시작전 -> 획득할 수 있는 아이템.)
                            if (COMMON.Common.Shared.m_IsGetSecretItem) {
                                // The secret item is recorded only on certain stages (chapter 1:
                                // 1, 3, 5, 9). Unlike the keys above, this Save_Data and the
                                // achievements are not guarded by a lookup, so they run on every
                                // completion touch while m_IsGetSecretItem is set.
                                if (COMMON.Common.Shared.m_SelectChapter == 1) {
                                    if (COMMON.Common.Shared.m_SelectStage == 1 || COMMON.Common.Shared.m_SelectStage == 3
                                        || COMMON.Common.Shared.m_SelectStage == 5 || COMMON.Common.Shared.m_SelectStage == 9) {
                                        //SaveData
                                        m_Sb.Remove(0, m_Sb.Length);
                                        m_Sb.Append("Chapter_");
                                        m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
                                        m_Sb.Append("_Stage_");
                                        m_Sb.Append(COMMON.Common.Shared.m_SelectStage.ToString());
                                        m_Sb.Append("_GetSecretItem");
                                        DataManager.Shard.Save_Data(m_Sb.ToString(), System.Boolean.TrueString);                                        
                                        var tempData = COMMON.Common.Shared.m_StageDataList[_Select + COMMON.Common.Shared.m_SelectStage - 1];
                                        tempData.m_IsGetSecret = true;
                                        COMMON.Common.Shared.m_StageDataList[_Select + COMMON.Common.Shared.m_SelectStage - 1] = tempData;

                                        //업적 체크
                                        COMMON.Common.Shared.Add_Achivement_7();
                                        COMMON.Common.Shared.Add_Achivement_8();
                                    }
                                }
                                else if (COMMON.Common.Shared.m_SelectChapter == 2) {
                                    // Chapter 2 variant of the secret-item record, for stages 1,
                                    // 3, 6 and 9. It writes "Chapter_2_Stage_N_GetSecretItem" and
                                    // adds achievements 7 and 9 instead of 7 and 8.
                                    if (COMMON.Common.Shared.m_SelectStage == 1 || COMMON.Common.Shared.m_SelectStage == 3
                                        || COMMON.Common.Shared.m_SelectStage == 6 || COMMON.Common.Shared.m_SelectStage == 9) {
                                        //SaveData
                                        m_Sb.Remove(0, m_Sb.Length);
                                        m_Sb.Append("Chapter_");
                                        m_Sb.Append(COMMON.Common.Shared.m_SelectChapter.ToString());
                                        m_Sb.Append("_Stage_");
                                        m_Sb.Append(COMMON.Common.Shared.m_SelectStage.ToString());
                                        m_Sb.Append("_GetSecretItem");
                                        DataManager.Shard.Save_Data(m_Sb.ToString(), System.Boolean.TrueString);                                        
                                        var tempData = COMMON.Common.Shared.m_StageDataList[_Select + COMMON.Common.Shared.m_SelectStage - 1];
                                        tempData.m_IsGetSecret = true;
                                        COMMON.Common.Shared.m_StageDataList[_Select + COMMON.Common.Shared.m_SelectStage - 1] = tempData;

                                        //업적 체크
                                        COMMON.Common.Shared.Add_Achivement_7();
                                        COMMON.Common.Shared.Add_Achivement_9();
                                    }
                                }
                            }

                            // The flag passed to Set_Spine_StageClear tells the two exits apart
                            // (false for Clear, true for SecretClear). In stage 15,
                            // Door_Room_Clear also activates affectedObjs[1] and deactivates its
                            // own GameObject. The rest of this method, including the achievements
                            // below, still runs in that same call.
                            if (direction == Direction.Clear) {
                                InGameManager.GetInstance().Set_Spine_StageClear(false);
                                switch (InGameManager.CurStage) {
                                    case 15:
                                        if (name.Equals("Door_Room_Clear")) {
                                            affectedObjs[1].SetActive(true);
                                            gameObject.SetActive(false);
                                        }
                                        break;
                                }
                            }
                            else if (direction == Direction.SecretClear) InGameManager.GetInstance().Set_Spine_StageClear(true);

                            // These four achievement calls, and the life check below, run on every
                            // completion touch, not only on the first clear.
                            COMMON.Common.Shared.Add_Achivement_1();
                            COMMON.Common.Shared.Add_Achivement_2();
                            COMMON.Common.Shared.Add_Achivement_3();
                            COMMON.Common.Shared.Add_Achivement_4();
                            // Achievement 14 is added only when the life count from
                            // InGame_HpController is at least UserData.hp.
                            if (InGame_HpController.GetInstance().Get_LifeCount() >= UserData.hp) COMMON.Common.Shared.Add_Achivement_14();
                        }
                    }
                    else {
                        // Unlock touch for a clear door. As with Next, m_isOpen is set first, so
                        // clear doors with no entry below unlock silently, and the key-using doors
                        // listed play a sound and remove the held item.
                        m_isOpen = true;
                        //열쇠 아이템.
                        switch (InGameManager.CurStage) {
                            case 1:
                                if (name.Equals("Door_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 2:
                                if (name.Equals("Door_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    //아이템 제거하기.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 5:
                                if (name.Equals("Door_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 6:
                                if (name.Equals("Door_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 8:
                                if (name.Equals("Door_SecretClear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
                                    // For the stage 8 secret door, only the touch sprite is
                                    // cleared; RemoveUsingItem is not called, so c1_hidden_key
                                    // stays held, unlike the Door_Clear branch just below.
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                }
                                else if (name.Equals("Door_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 9:
                                if (name.Equals("Door_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 14:
                                if (name.Equals("Door_Room_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_31_s74);
                                    // Stage 14 also clears hint 9 as part of using the key on the
                                    // clear door.
                                    Hint_Controller.GetInstance().Set_HintClear(9);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                            case 16:
                                if (name.Equals("Door_Room_Clear")) {
                                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_32_s77);
                                    TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); //터치.
                                    Inventory.Shared.RemoveUsingItem();
                                }
                                break;
                        }
                    }
                    break;
            }
        }
        //잠김.
        else {
            // Refused touch: apart from the stage 19 damage case, this only plays a sound chosen
            // by stage and name, and changes no state. Names not listed for a stage get no sound
            // at all.
            switch (InGameManager.CurStage) {
                case 1:
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);
                    break;
                case 2:
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
                    break;
                case 3:
                    if (name.Equals("Door_Room1_1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
                    }
                    else if (name.Equals("Door_SecretClear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_37_s50);
                    }
                    else {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
                    }
                    break;
                case 4:
                    if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
                    }
                    else if (name.Equals("Door_SecretClear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_32_s77);
                    }
                    else {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);
                    }                    
                    break;
                case 5:
                    if (name.Equals("Door_Room1_1")) { 
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
                    }
                    else if (name.Equals("Door_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                    }
                    else {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);
                    }   
                    break;
                case 6:
                    if (name.Equals("Door_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    }
                    else if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
                    }
                    break;
                case 7:
                    if (name.Equals("Door_Room2")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    }
                    else if (name.Equals("Door_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    }
                    else if (name.Equals("Door_Room2_2")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);
                    }
                    break;
                case 8:
                    if (name.Equals("Door_SecretClear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
                    }
                    else if (name.Equals("Door_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                    }
                    else if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                    }
                    else if (name.Equals("Door_Room2")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                    }
                    break;
                case 9:
                    if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                    }
                    else if (name.Equals("Door_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
                    }
                    break;
                case 10:
                    if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
                    }
                    break;
                case 11:
                    if (name.Equals("Door_Room2_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
                    }
                    break;
                case 12:
                    if (name.Equals("Door_Room1_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
                    }
                    break;
                case 13:
                    if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
                    }
                    else if (name.Equals("Door_Room2")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_36_s25);
                    }
                    break;
                case 14:
                    if (name.Equals("Door_Room_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    }
                    else if (name.Equals("Door_Room2_1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    }
                    else if (name.Equals("Door_Room2_2")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    }
                    break;
                case 15:
                    if (name.Equals("Door_SecretClear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                    }
                    else if (name.Equals("Door_Room2")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);
                    }
                    break;
                case 16:
                    if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
                    }
                    else if (name.Equals("Door_Room_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);
                    }
                    break;
                case 17:
                    if (name.Equals("Door_Room_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
                    }
                    break;
                case 19:
                    if (name.Equals("Door_Room1")) {
                        // Same guard as the stage 4 wheel: the sound and damage are skipped while
                        // DamageController.IsDamage is set, so repeated touches during the damage
                        // effect do not stack damage.
                        if (!DamageController.IsDamage) {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                            DamageController.GetInstance().Show_DamageType_1(0, null);
                        }
                    }
                    else if (name.Equals("Door_Room2")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
                    }
                    else if (name.Equals("Door_Room_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
                    }
                    break;
                case 20:
                    if (name.Equals("Door_Room1")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
                    }
                    else if (name.Equals("Door_Room_Clear")) {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
                    }
                    break;
            }
        }
    }

    //---------- Get & Set
    private bool IsOpen() {
        // Reports only the unlocked flag; whether the door is visibly open comes from IsDoorOpen.
        return m_isOpen;
    }
    public void Set_Open() {
        // Sets both flags at once, so the next touch on a Next or Clear door goes straight to
        // travel or completion. No unlock sound plays, DoorOpen is skipped, and no item is
        // consumed.
        m_isOpen = true;

        transform.GetChild(0).gameObject.SetActive(true);
    }
    public void Set_Close() {
        // Clears both flags, so the door again needs its unlock touch (and key, where IsCanFind
        // asks for one) and its open touch.
        m_isOpen = false;

        transform.GetChild(0).gameObject.SetActive(false);
    }
    private bool IsDoorOpen() {
        // Every door must have at least one child, because GetChild(0) throws when there is none.
        // The active state of that child is the door's open state throughout this class.
        return transform.GetChild(0).gameObject.activeSelf;
    }

    //---------- 순간 Open.
    private void DoorOpen() {

        // Plays the opening sound chosen by stage and name. It also runs per-stage side effects:
        // stage 10 Door_Room1 and stage 15 Door_Room_Clear deactivate affectedObjs[0]. Then it
        // flips the sprite and activates child 0, and it is called only when child 0 is inactive.
        switch (InGameManager.CurStage) {
            case 1:
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
                break;
            case 2:
                if (name.Equals("Door_SecretClear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
                }
                else if (name.Equals("Door_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird);
                }
                break;
            case 3:
                // In stage 3, these two doors open with no sound; every other stage 3 door plays
                // the pass-open sound.
                if (name.Equals("Door_Room1_1")) {
                    
                }
                else if (name.Equals("Door_SecretClear")) {
                    
                }
                else {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                }
                break;
            case 4:
                if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
                }
                else {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
                }
                break;
            case 5:
                if (name.Equals("Door_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
                }
                break;
            case 6:
                if (name.Equals("Door_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
                }
                break;
            case 7:
                if (name.Equals("Door_Room2")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                }
                else if (name.Equals("Door_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                }
                break;
            case 8:
                if (name.Equals("Door_SecretClear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                }
                else if (name.Equals("Door_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                }
                else if (name.Equals("Door_Room2")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                }
                else if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                }
                break;
            case 9:
                if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                }
                else if (name.Equals("Door_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
                }
                break;
            case 10:
                if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
                    // This hides the same affectedObjs[0] whose skeleton animation was switched
                    // during the stage 10 unlock and by LockAniEnd.
                    affectedObjs[0].SetActive(false);
                }
                break;
            case 11:
                if (name.Equals("Door_Room2_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
                }
                break;
            case 12:
                if (name.Equals("Door_Room1_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);
                }
                break;
            case 13:
                if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
                }
                else if (name.Equals("Door_Room2")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_38_s50);
                }
                else if (name.Equals("Door_Room3_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_35_s212);
                }
                break;
            case 14:
                if (name.Equals("Door_Room_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                }
                break;
            case 15:
                if (name.Equals("Door_Room_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
                    affectedObjs[0].SetActive(false);
                }
                else if (name.Equals("Door_Room2")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
                }
                break;
            case 16:
                if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
                }
                else if (name.Equals("Door_Room_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_34_s112);
                }
                break;
            case 17:
                if (name.Equals("Door_Room_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
                }
                break;
            case 18:
                if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
                }
                break;
            case 20:
                if (name.Equals("Door_Room1")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                }
                else if (name.Equals("Door_Room_Clear")) {
                    SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                }
                break;
        }

        if (IsCanEnableSprite()) {
            // This toggles the renderer instead of forcing it off. Example: a visible sprite
            // becomes hidden, but one already hidden (say, by Set_Lever_Open) becomes visible
            // again.
            EnableSprite(!m_spriteRenderer.enabled);
        }
        // Activating child 0 is what makes IsDoorOpen true, so the next accepted touch takes the
        // travel or completion branch instead of calling DoorOpen again.
        transform.GetChild(0).gameObject.SetActive(true);
    }

    /// <summary>
    /// Called only through the Invoke at the stage 10 unlock. For Door_Room1 it moves the skeleton
    /// on to ani_1_3 and clears m_isPopupAni, which lets Prev doors travel again. In any other
    /// stage or name it does nothing, and within this class this is the only place that clears the
    /// flag.
    /// </summary>
    private void LockAniEnd() {
        switch (InGameManager.CurStage) {
            case 10:
                if (name.Equals("Door_Room1")) {
                    var skel = affectedObjs[0].GetComponent<Spine.Unity.SkeletonAnimation>();
                    skel.AnimationName = "ani_1_3";

                    COMMON.Common.Shared.m_isPopupAni = false;
                }
                break;
        }
    }
}
