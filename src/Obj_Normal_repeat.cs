/*
 * Handles a tap on a scene object, with behaviour chosen by the current stage number and the
 * GameObject's name. Find is the entry point and first calls IsCanFind. IsCanFind may use up the
 * selected inventory key to unlock a locked object, and it returns false to swallow that tap or
 * true to let it through. When a tap is allowed, Find plays a sound for that stage and name,
 * sometimes flips a collider on the first affected object, then calls the inherited Sprite_OnOff
 * and ShowHidedItem. Lock state is kept per instance in m_isLock, or for one drawer in a
 * renderer's enabled flag.
 */
using UnityEngine;

/// <summary>
/// Extends Obj_ExistHidedItem and relies on its inherited affectedObjs, b_canEnableSprite,
/// Sprite_OnOff and ShowHidedItem; every branch below is selected by InGameManager.CurStage plus an
/// exact, case-sensitive match on this.name, so renaming a GameObject in the scene silently drops
/// it to the default path.
/// </summary>
public class Obj_Normal_repeat : Obj_ExistHidedItem
{
    /// <summary>
    /// Starts true and is cleared only by a successful key use in the stage 3, 6, 14 and 20
    /// branches of IsCanFind; nothing in this class sets it back to true, and objects without a
    /// keyed branch never read it.
    /// </summary>
    private bool m_isLock = true;

    /// <summary>
    /// Decides whether this tap may continue into Find, and may change state along the way (consume
    /// a key, enable a renderer, toggle or hide an affected object); it returns true unless one of
    /// the lock branches returns false first.
    /// </summary>
    protected override bool IsCanFind()
    {
        // Stages without a case here, such as 4 or 5, and names not matched inside a case all
        // reach the final return true, so those objects are never gated.
        switch (InGameManager.CurStage)
        {
            case 1:

                // The tap is allowed exactly when IsUsingItem reports the remote as the item in
                // use; otherwise false is returned with no sound or other feedback.
                if (this.name.Equals("Tv_Off"))
                {
                    // 리모컨 사용할 때만 가능
                    return Inventory.Shared.IsUsingItem("s1_remocon_2");
                }
                // This drawer keeps its lock state not in m_isLock but in whether the
                // SpriteRenderer on affectedObjs[0] is enabled, so affectedObjs must hold at least
                // one object that has a SpriteRenderer.
                if (this.name.Equals("Room2_drawer_1"))
                {
                    // A disabled renderer means the drawer is still locked; every tap in this
                    // state returns false, whether or not the key works.
                    if (this.affectedObjs[0].GetComponent<SpriteRenderer>().enabled == false)
                    {
                        if (Inventory.Shared.IsUsingItem("s1_key2"))
                        {
                            // Marks hint index 4 as cleared, and only when the correct key is in
                            // use.
                            Hint_Controller.GetInstance().Set_HintClear(4);
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                            // Runs before RemoveUsingItem, while Get_UsingItemName still returns
                            // the key's name, so the touch sprite cleared is the key's own.
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                            // Enabling the renderer is the unlock itself: the next tap fails the
                            // check above and goes to the toggle branch instead.
                            this.affectedObjs[0].GetComponent<SpriteRenderer>().enabled = true;
                            Inventory.Shared.RemoveUsingItem();

                        }
                        else
                        {
                            // Any other item, or no item at all, only plays the locked-drawer
                            // sound and leaves everything unchanged.
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
                        }

                        // The unlocking tap also returns false, so the drawer does not open on the
                        // same tap; a second tap is needed for Find to play the open sound.
                        return false;
                    }
                    else
                    {
                        // Once unlocked, each tap flips affectedObjs[0] between active and
                        // inactive and then falls through to return true; for example an active
                        // object becomes inactive on one tap and active again on the next.
                        this.affectedObjs[0].SetActive(!this.affectedObjs[0].activeSelf);
                    }
                }
                break;
            // Stage 2 has no gating, so every stage 2 object is always allowed.
            case 2:
                break;
            case 3:
                // Unlike cabinet2_1 below, a failed attempt on box_1 plays no sound and simply
                // swallows the tap.
                if (this.name.Equals("box_1"))
                {
                    // While locked, the result is false whether or not the key matches; after the
                    // unlock, later taps skip this block and reach return true.
                    if (m_isLock)
                    {
                        if (Inventory.Shared.IsUsingItem("s3_key1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                            // Hint index 2 is cleared only on the successful key use.
                            Hint_Controller.GetInstance().Set_HintClear(2);
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                            // Clearing the flag is what lets the next tap through; the key is then
                            // removed from the inventory so it cannot be used again.
                            m_isLock = false;
                            Inventory.Shared.RemoveUsingItem();
                        }

                        // The tap that unlocks is itself swallowed, so opening box_1 takes one tap
                        // with the key and another tap afterwards.
                        return false;
                    }
                }
                else if (this.name.Equals("cabinet2_1"))
                {
                    // Same key-then-second-tap pattern as box_1, with its own key, its own success
                    // sound and a failure sound for a wrong or missing item.
                    if (m_isLock)
                    {
                        if (Inventory.Shared.IsUsingItem("s3_key2"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                            m_isLock = false;
                            Inventory.Shared.RemoveUsingItem();
                        }
                        else
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_31_s74);
                        }

                        // Returned on both success and failure while locked.
                        return false;
                    }
                }
                break;
            // Stage 6 drawer: the same single-key lock with no failure sound; here RemoveUsingItem
            // runs before the flag is cleared, which is harmless because the flag is only read by
            // this instance.
            case 6:
                if (this.name.Equals("s1_1_drawer_1"))
                {
                    if (m_isLock)
                    {
                        if (Inventory.Shared.IsUsingItem("s6_key1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                            Inventory.Shared.RemoveUsingItem();
                            m_isLock = false;
                        }

                        return false;
                    }
                }
                break;
            // Stage 14 bag: again a single-key lock guarded by m_isLock, using the key string
            // exactly as written, with no sound on failure.
            case 14:
                if (this.name.Equals("bag_2"))
                {
                    if (m_isLock)
                    {
                        if (Inventory.Shared.IsUsingItem("s4_key_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                            Inventory.Shared.RemoveUsingItem();
                            m_isLock = false;
                        }

                        return false;
                    }
                }
                break;
            // Not a lock: if affectedObjs[0] is active it is deactivated, and the tap is still
            // allowed; nothing here reactivates it, so this hide is one-way.
            case 19:
                if (this.name.Equals("cabinet_1"))
                {
                    if (this.affectedObjs[0].activeSelf)
                    {
                        this.affectedObjs[0].SetActive(false);
                    }
                }
                break;
            // Stage 20 drawer: single-key lock; this stage's drawer_2_1 is not gated and always
            // passes.
            case 20:
                if (this.name.Equals("drawer_1"))
                {
                    if (m_isLock)
                    {
                        if (Inventory.Shared.IsUsingItem("s10_key1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                            Inventory.Shared.RemoveUsingItem();
                            m_isLock = false;
                        }

                        return false;
                    }
                }
                break;
            default:
                break;
        }

        // Reached by every unmatched stage or name and by each unlocked object, allowing the tap.
        return true;
    }

    /// <summary>
    /// Entry point for a tap; when IsCanFind returns false nothing else happens here: no sound, no
    /// sprite change and no item shown.
    /// </summary>
    public override void Find()
    {
        // IsCanFind has side effects, so it must be called exactly once per tap; calling it again
        // could consume a second key or toggle an affected object twice.
        if (IsCanFind())
        {
            // First pass plays only the sound effect for the stage and name; stages with no case,
            // such as 18, and unmatched names play nothing but still go on to Sprite_OnOff.
            switch (InGameManager.CurStage)
            {
                case 1:
                    {
                        // For gated objects these sounds play only on taps that IsCanFind let
                        // through, that is, after the unlock.
                        if (this.name.Equals("tvdrawer_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                        }
                        else if (this.name.Equals("drawer1_1") || this.name.Equals("drawer2_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                        }
                        else if (this.name.Equals("mat1_1") || this.name.Equals("mat2_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                        }
                        else if (this.name.Equals("Tv_Off"))
                        {
                            // b_canEnableSprite picks the TV on or off sound, and hint 0 is
                            // cleared only on the TV_On branch; the flag is read before
                            // Sprite_OnOff is called below.
                            if (!b_canEnableSprite)
                            {
                                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
                                Hint_Controller.GetInstance().Set_HintClear(0);
                            }
                            else
                            {
                                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
                            }
                            // Clears the use-item touch sprite on each allowed TV tap, but the
                            // remote is not removed from the inventory, unlike the keys, so it can
                            // be used again on later taps.
                            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                        }
                        else if (this.name.Equals("toilet_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
                        }
                        else if (this.name.Equals("Room2_drawer_1"))
                        {
                            // Only reached once the drawer's renderer has been enabled by the key,
                            // so this sound follows the unlocking tap rather than coinciding with
                            // it.
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                        }
                        break;
                    }
                case 2:
                    {
                        // Stage 2 objects are never gated, so each matching tap plays its sound
                        // unconditionally.
                        if (this.name.Equals("draw_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                        }
                        else if (this.name.Equals("draw_3"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                        }
                        else if (this.name.Equals("cabinet_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                        }
                        else if (this.name.Equals("cabinet_2"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                        }
                        else if (this.name.Equals("distributingboard_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                        }
                        else if (this.name.Equals("box_1"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
                        }
                        else if (this.name.Equals("box_3_2"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
                        }
                        else if (this.name.Equals("box_2_2"))
                        {
                            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
                        }
                        break;
                    }
                case 3:
                    // Stage 3 sounds; cabinet2_1 and box_1 reach here only after their m_isLock
                    // has been cleared.
                    if (this.name.Equals("cabinet1_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    }
                    else if (this.name.Equals("cabinet2_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    }
                    else if (this.name.Equals("car_p_box_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
                    }
                    else if (this.name.Equals("car_bonnet_2"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
                    }
                    else if (this.name.Equals("box_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                    }
                    else if (this.name.Equals("Secretbox_1"))
                    {
                        // Secretbox_1 plays its sound on every allowed tap, even when the final
                        // switch decides not to show its item.
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_41_s19);
                    }


                    break;
                case 4:
                    // Stage 4 has no case in IsCanFind, so these objects are always allowed.
                    if (this.name.Equals("s3_1_window_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);

                        // Flips the collider on affectedObjs[0] on each tap, so two taps restore
                        // its original state; the object must exist and carry a Collider2D.
                        var col = this.affectedObjs[0].GetComponent<Collider2D>();
                        col.enabled = !col.enabled;
                    }
                    else if (this.name.Equals("s3_1_drawer_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    }


                    break;
                case 5:
                    // Stage 5 is also ungated and only picks a sound per name.
                    if (this.name.Equals("box_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    }
                    else if (this.name.Equals("drawer_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    }
                    else if (this.name.Equals("room3_drawer_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
                    }
                    break;
                case 6:
                    // The stage 6 drawer sound plays only on taps after the key has unlocked it.
                    if (this.name.Equals("s1_1_drawer_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);

                    }
                    else if (this.name.Equals("s1_1_box_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
                    }
                    break;
                case 7:
                    // The braceless if/else chains below work like the braced ones: at most one
                    // sound plays per tap.
                    if (this.name.Equals("cupboard_2"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                    else if (this.name.Equals("cupboard_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                    else if (this.name.Equals("box_3_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("box_2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("draw_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                    else if (this.name.Equals("box_2_2"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                    else if (this.name.Equals("box_3_4"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
                    else if (this.name.Equals("room3_box_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);

                    }
                    else if (this.name.Equals("room4_box_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);

                    }
                    break;
                case 8:
                    if (this.name.Equals("cabinet_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
                    else if (this.name.Equals("draw_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
                    else if (this.name.Equals("wastebasket_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
                    else if (this.name.Equals("Room2_draw_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
                    else if (this.name.Equals("safe_1_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    else if (this.name.Equals("safe_2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
                    break;
                case 9:
                    // Stage 9 objects are ungated; only the sound varies by name.
                    if (this.name.Equals("s2_1_drawer_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                    else if (this.name.Equals("s2_1_box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("s2_2_fridge_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

                    }
                    else if (this.name.Equals("s2_2_drawer_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);

                    }
                    else if (this.name.Equals("s2_2_closet_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
                    else if (this.name.Equals("s2_3_box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    break;
                case 10:
                    // Stage 10 is ungated; drawer_1 is gated only in stage 20, since IsCanFind
                    // matches stage and name together.
                    if (this.name.Equals("drawer_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                    else if (this.name.Equals("box1_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("box2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                    else if (this.name.Equals("box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                    else if (this.name.Equals("Room3_drawer_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
                    break;
                case 11:
                    // Stage 11: oven_1_1 is the only object in this case that changes state
                    // besides playing a sound.
                    if (this.name.Equals("oven_1_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                        // The collider on affectedObjs[0] is flipped only while that object's
                        // SpriteRenderer is enabled; with the renderer disabled the collider is
                        // left as it is, whatever its state.
                        if (this.affectedObjs[0].GetComponent<SpriteRenderer>().enabled)
                        {
                            this.affectedObjs[0].GetComponent<Collider2D>().enabled
                                = !this.affectedObjs[0].GetComponent<Collider2D>().enabled;
                        }
                    }
                    else if (this.name.Equals("oven_2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);


                    else if (this.name.Equals("oven_3_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);


                    else if (this.name.Equals("fridge_1_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);


                    else if (this.name.Equals("fridge_2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                    else if (this.name.Equals("Room2_drawer_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                    break;
                case 12:
                    // Stage 12 has only two sound-bearing names here.
                    if (this.name.Equals("shears_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                    else if (this.name.Equals("box_lock"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    break;
                case 13:
                    // Stage 13 plays a single sound, for locker_1.
                    if (this.name.Equals("locker_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
                    break;
                case 14:
                    // The bag sound plays only after the stage 14 key branch has cleared m_isLock.
                    if (this.name.Equals("bag_2"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
                    break;
                case 15:
                    // Stage 15 is ungated; the names match exactly, so a name like draw_1 does not
                    // match draw.
                    if (this.name.Equals("draw"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
                    else if (this.name.Equals("switchbox_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                    else if (this.name.Equals("toolbox_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                    else if (this.name.Equals("c_batterry_box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
                    break;
                case 16:
                    // Cupboard_1 and Room3_cupboard_1 use the same renderer-guarded collider flip
                    // as oven_1_1 in stage 11.
                    if (this.name.Equals("Cupboard_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
                        // The flip only happens while affectedObjs[0]'s renderer is enabled, so
                        // each of these objects needs a first affected object with both a
                        // SpriteRenderer and a Collider2D.
                        if (this.affectedObjs[0].GetComponent<SpriteRenderer>().enabled)
                        {
                            this.affectedObjs[0].GetComponent<Collider2D>().enabled
                                = !this.affectedObjs[0].GetComponent<Collider2D>().enabled;
                        }
                    }
                    else if (this.name.Equals("Room3_cupboard_1"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
                        if (this.affectedObjs[0].GetComponent<SpriteRenderer>().enabled)
                        {
                            this.affectedObjs[0].GetComponent<Collider2D>().enabled
                                = !this.affectedObjs[0].GetComponent<Collider2D>().enabled;
                        }
                    }
                    else if (this.name.Equals("box_3_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                    else if (this.name.Equals("box_2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                    else if (this.name.Equals("box_1_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                    else if (this.name.Equals("box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
                    else if (this.name.Equals("box2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
                    else if (this.name.Equals("frige_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
                    break;
                case 17:
                    // Stage 17 is ungated and only picks a sound per name.
                    if (this.name.Equals("fridge_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
                    else if (this.name.Equals("draw_2"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    else if (this.name.Equals("box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
                    else if (this.name.Equals("cupboard_door_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
                    break;
                case 19:
                    // cabinet_1 reaches its sound only after IsCanFind has already hidden its
                    // first affected object.
                    if (this.name.Equals("box_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("cabinet_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
                    else if (this.name.Equals("drawer_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
                    else if (this.name.Equals("box1_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("box2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    else if (this.name.Equals("box_3_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
                    break;
                case 20:
                    // drawer_1 plays this sound only after its key unlock; drawer_2_1 plays it on
                    // every tap.
                    if (this.name.Equals("drawer_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    else if (this.name.Equals("drawer_2_1"))
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    break;
            }

            // Runs for every allowed tap, whatever the stage or name, and always after the sound
            // has been chosen.
            this.Sprite_OnOff();

            // Final pass decides whether the hidden item is revealed; only stage 3's Secretbox_1
            // is conditional.
            switch (InGameManager.CurStage)
            {
                case 3:
                    if (this.name.Equals("Secretbox_1"))
                    {
                        // The item is shown only while Load_Data returns null for this key; once
                        // any value is stored under it, later taps on Secretbox_1 still play the
                        // sound and run Sprite_OnOff but reveal nothing.
                        if (DataManager.Shard.Load_Data("Chapter_1_Stage_3_GetSecretItem") == null)
                        {
                            this.ShowHidedItem();
                        }
                    }
                    else
                    {
                        // Every other stage 3 object calls ShowHidedItem on each allowed tap.
                        this.ShowHidedItem();
                    }
                    break;
                default:
                    // All other stages call ShowHidedItem on every allowed tap; this method keeps
                    // no flag that limits it to the first tap.
                    this.ShowHidedItem();
                    break;
            }


        }
    }
}
