/*
 * Handles scene objects that react to taps or to the item in use, instead of being picked up.
 * IsCanFind branches on stage number and object name, like the item class: it gates on the in-use
 * item or runs an interaction and returns false. Find does not check IsExist. After its stage
 * effects, it toggles the object's sprite with Sprite_OnOff and, if a hidden item is attached,
 * flips that item's visibility. Several branches expect affectedObjs to hold a fixed number of
 * entries in a fixed order.
 */
using UnityEngine;

public class Obj_Normal : Obj_ExistHidedItem
{
    /// <summary>
    /// Returns true for any stage and name without a case. For example, "floor_button_1" on stage 5
    /// always passes.
    /// </summary>
    protected override bool IsCanFind()
    {        
        switch(InGameManager.CurStage)
        {
        case 1:
            if(gameObject.name.Equals("pendant2"))
            {
                // Each pendant slot accepts only its own pendant; Find then plays the sound and
                // consumes it.
                return Inventory.Shared.IsUsingItem("s1_pendant2");
            }
            else if(gameObject.name.Equals("pendant1"))
            {
                return Inventory.Shared.IsUsingItem("s1_pendant1");
            }
            else if(gameObject.name.Equals("pendant3"))
            {
                return Inventory.Shared.IsUsingItem("s1_pendant3");
            }
            break;

        case 3:
            if(gameObject.name.Equals("car_rust"))
            {
                return Inventory.Shared.IsUsingItem("s3_oilclean");
            }
            else if(gameObject.name.Equals("CarkeyOpen"))
            {
                return Inventory.Shared.IsUsingItem("s3_carkey");
            }
            else if(gameObject.name.Equals("car_door_1"))
            {
                // A three-step door driven by whether affectedObjs[0] is active. The first tap
                // with the car key opens it without consuming the key. A tap without the key only
                // plays a locked sound. Once opened, a later tap hides this door and reveals
                // affectedObjs[3]. At least four entries are required.
                if(affectedObjs[0].activeSelf == false)
                {
                    if(Inventory.Shared.IsUsingItem("s3_carkey"))
                    {
                        SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen );

                        Hint_Controller.GetInstance().Set_HintClear(1);
                        TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );     
                        affectedObjs[0].SetActive(true);

                        affectedObjs[1].SetActive(true);
                        // Activates entries 0 and 1 and deactivates entry 2. This also switches
                        // later taps to the else branch, because affectedObjs[0] is now active.
                        affectedObjs[2].SetActive(false);
                        return false;
                    }
                    else
                    {
                        SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent );
                        return false;
                    }
                }
                else
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_TV_On );

                    EnableSprite(false);
                    EnableCollider(false);
                    affectedObjs[3].SetActive(true);
                    return false;
                }
            }
            break;

        case 5:
            if(gameObject.name.Equals("curtain_1"))
            {
                return Inventory.Shared.IsUsingItem("s5_knife");
            }
            break;

        case 6:
            if(gameObject.name.Equals("s1_1_stain"))
            {
                // The mop cleans the stain, which hides its sprite and collider and clears hint 0.
                // The mop is not removed from the inventory.
                if(Inventory.Shared.IsUsingItem("s6_mop_2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );

                    EnableSprite(false);
                    EnableCollider(false);
                    Hint_Controller.GetInstance().Set_HintClear(0);
                }
                return false;
            }
            break;

        case 8:
            if(gameObject.name.Equals("safe_2_2"))
            {
                // Plays a sound and always refuses, so Find never reaches this object's toggling.
                SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Use_Lazor );
                return false;
            }
            break;

        case 12:
            if(gameObject.name.Equals("wormbox_1"))
            {                
                // No item needed. Doing the toggle and reveal here and returning false stops Find
                // from running Sprite_OnOff and the hidden-item toggle a second time.
                SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Bird );
                Sprite_OnOff();

                ShowHidedItem();

                return false;
            }
            else if(gameObject.name.Equals("flowervase_1"))
            {
                // The hammer breaks the vase and reveals its hidden item, as wormbox_1 does, but
                // the hammer stays in the inventory.
                if(Inventory.Shared.IsUsingItem("s2_hammer"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Sheet );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );

                    Sprite_OnOff();
                    ShowHidedItem();
                    Hint_Controller.GetInstance().Set_HintClear(1);
                }
                return false;
            }
            break;
        }

        return true;
    }

    public override void Find()
    {
        // Unlike the item class, IsExist is not consulted here; only IsCanFind gates the
        // interaction.
        if(IsCanFind())
        {
            switch(InGameManager.CurStage)
            {
            case 1:
            if(gameObject.name.Equals("pendant2"))
            {
                SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent );

                // Each pendant is consumed, with the cursor reset passing true.
                TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
                Inventory.Shared.RemoveUsingItem();
            }
            else if(gameObject.name.Equals("pendant1"))
            {
                SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent );

                TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
                Inventory.Shared.RemoveUsingItem();
            }
            else if(gameObject.name.Equals("pendant3"))
            {
                SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent );

                TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
                Inventory.Shared.RemoveUsingItem();
            }
            break;

            case 3:
                if(gameObject.name.Equals("car_rust"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Drawer );

                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    Inventory.Shared.RemoveUsingItem();
                }
                else if(gameObject.name.Equals("CarkeyOpen"))
                {
                    // Activates affectedObjs[0] and [1], then deactivates this object and returns.
                    // That skips the sprite toggle and hidden-item handling below.
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen );

                    Hint_Controller.GetInstance().Set_HintClear(1);
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    

                    affectedObjs[0].SetActive(true);

                    affectedObjs[1].SetActive(true);

                    gameObject.SetActive(false);
                    return;
                }
                break;

            case 5:
                if(gameObject.name.Equals("floor_button_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_PassOpen );

                    // Hides only the renderer of affectedObjs[0], keeping that object active, and
                    // activates affectedObjs[1].
                    affectedObjs[0].GetComponent<SpriteRenderer>().enabled = false;
                    affectedObjs[1].SetActive(true);
                }
                else if(gameObject.name.Equals("curtain_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Drawer );

                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    affectedObjs[0].SetActive(true);

                    // Hint 0 is cleared only when the other object, affectedObjs[1], is already
                    // active.
                    if(affectedObjs[1].activeSelf == true)
                    {
                        Hint_Controller.GetInstance().Set_HintClear(0);
                    }
                }
                break;
            }
            
            // Runs on every successful Find that did not return early.
            Sprite_OnOff();  
            if(IsExistHidedItem())
            {
                // Flips the current state, so the hidden item appears on one successful Find and
                // is hidden again on the next.
                ShowHidedItem(!IsShowingHidedItem());
            }
        }
    }
}
