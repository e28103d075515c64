/*
 * Handles pickup of collectable items in a stage. Find runs only when IsExist and IsCanFind both
 * pass. IsCanFind branches on the current stage number and the object's name. It either requires a
 * particular inventory item to be in use, or runs the whole interaction itself and returns false
 * so the standard pickup is skipped. When pickup goes ahead, Find shows the normal or secret
 * get-item UI, applies stage-specific side effects, calls base.Find, and hides its own sprite and
 * collider. Start hides one secret item that saved data marks as already taken.
 */
using UnityEngine;

public class Obj_Item : Obj
{
    [SerializeField]
    bool    b_isShowing = false;

    [SerializeField]
    bool    b_isSecretItem = false;

    /// <summary>
    /// Runs once on scene start and removes an already-collected secret item, so it cannot be
    /// picked up again.
    /// </summary>
    void Start()
    {
        switch(InGameManager.CurStage)
        {
        case 19:

            // Any non-null value saved under the key counts as collected; the stored value itself
            // is never examined.
            if( gameObject.name.Equals( "c2_hidden_hammer" ) &&
                DataManager.Shard.Load_Data("Chapter_2_Stage_9_GetSecretItem") != null)
            {
                gameObject.SetActive( false );
            }
            break;
        }
    }

    /// <summary>
    /// Returns true by default, so any object whose stage and name match no case below is freely
    /// collectable. A false return makes Find skip everything, which is why several branches do
    /// their full interaction here and then return false.
    /// </summary>
    protected override bool IsCanFind()
    {        
        switch(InGameManager.CurStage)
        {
        case 1:
            if(gameObject.name.Equals("s1_sprinkling_2"))
            {
                // The watering item is only collectable while "s1_sprinkling_1" is the item in
                // use; Find later plays the sound and consumes it.
                return Inventory.Shared.IsUsingItem("s1_sprinkling_1");
            }
            break;

        case 3:
            if(gameObject.name.Equals("car_battery_cover"))
            {
                // Uses the spanner without removing it from the inventory. The used-item sprite is
                // reset with false, as in the other branches that keep the item.
                if( Inventory.Shared.IsUsingItem("s3_spanner") )
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );

                    // Hides only this renderer and turns on the polygon collider of
                    // affectedObjs[0]. That makes the object underneath touchable while this one
                    // stays active.
                    GetComponent<SpriteRenderer>().enabled = false;
                    affectedObjs[0].GetComponent<PolygonCollider2D>().enabled = true;
                }

                // Returns false whether or not the spanner was used, so this cover never goes
                // through the normal pickup.
                return false;
            }
            break;

        case 4:
            if(gameObject.name.Equals("s4_bulb_Popup"))
            {
                if( Inventory.Shared.IsUsingItem("s4_glove") )
                {
                    // The glove is consumed. The player receives "s4_bulb", a different name from
                    // this popup object.
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );

                    Inventory.Shared.RemoveUsingItem();

                    UI_GetItem.GetInstance().Set_Get_Item("s4_bulb");

                    // Calls the base Find directly, bypassing this class's Find, so EnableSprite
                    // and EnableCollider are not called. The sprite is instead faded to alpha 0.01
                    // while its component stays enabled.
                    base.Find();
                    GetComponent<UI2DSprite>().color = new Color(1, 1, 1, 0.01f);
                }

                return false;
            }
            else if(gameObject.name.Equals("s4_wire_4"))
            {
                // Gate only; Find then clears hint 6, consumes the wire and deactivates this
                // object.
                return Inventory.Shared.IsUsingItem("s4_wire_3");
            }
            break;

        case 6:
            if(gameObject.name.Equals("s6_pipe"))
            {
                return Inventory.Shared.IsUsingItem("s6_saw");
            }
            break;

        case 8:
            if(gameObject.name.Equals("s8_tape_1"))
            {
                return Inventory.Shared.IsUsingItem("s8_tape");
            }
            break;

        case 9:
            if( gameObject.name.Equals("s9_bottle_3") )
            {
                // The used bottle is swapped for this object's own name: the current item is
                // removed and "s9_bottle_3" is granted in one step.
                if(Inventory.Shared.IsUsingItem("s9_bottle_2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Water_WateringPot );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    Inventory.Shared.RemoveUsingItem();

                    UI_GetItem.GetInstance().Set_Get_Item("s9_bottle_3");
                }

                return false;
            }
            break;

        case 12:
            if(gameObject.name.Equals("s2_Quill_2"))
            {
                // Same swap pattern as the bottle: "s2_Quill_1" in use is consumed and
                // "s2_Quill_2" is granted. The object remains in the scene.
                if(Inventory.Shared.IsUsingItem("s2_Quill_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );

                    Inventory.Shared.RemoveUsingItem();

                    UI_GetItem.GetInstance().Set_Get_Item("s2_Quill_2");
                }

                return false;
            }
            break;

        case 13:
            // No item requirement. Tapping tells affectedObjs[0] through SendMessage and grants
            // the item without the "_clown" suffix. SendMessage with default options logs an error
            // if no receiver handles "Get_Clown_2_Item".
            if( gameObject.name.Equals("s3_chain_clown") )
            {
                affectedObjs[0].SendMessage("Get_Clown_2_Item");
                UI_GetItem.GetInstance().Set_Get_Item("s3_chain");

                return false;
            }
            else if( gameObject.name.Equals("s3_ironball_1_clown") )
            {
                affectedObjs[0].SendMessage("Get_Clown_2_Item");
                UI_GetItem.GetInstance().Set_Get_Item("s3_ironball_1");

                return false;
            }
            break;

        case 14:
            if( gameObject.name.Equals("s4_slab_1") )
            {
                // While affectedObjs[0] is active, tapping a slab triggers damage and blocks
                // pickup. Once it is inactive, control falls through to break and the final return
                // true, so the slab becomes collectable.
                if(affectedObjs[0].activeSelf == true)
                {
                    Select_Damage();    
                    return false;
                }
            }
            else if( gameObject.name.Equals("s4_slab_2") )
            {
                if(affectedObjs[0].activeSelf == true)
                {
                    Select_Damage();    
                    return false;
                }
            }
            break;

        case 15:
            if(gameObject.name.Equals("s5_coal"))
            {
                return Inventory.Shared.IsUsingItem("s5_shovel");
            }
            break;

        case 16:
            if( gameObject.name.Equals("Spine_LightBug") )
            {
                // With "s6_racket_2" in use, the racket is consumed and "s6_bug" is granted. This
                // object is deactivated and hint 7 is cleared. Without the racket, nothing
                // happens.
                if(Inventory.Shared.IsUsingItem("s6_racket_2") == true)
                {
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    Inventory.Shared.RemoveUsingItem();

                    UI_GetItem.GetInstance().Set_Get_Item("s6_bug");
                    this.gameObject.SetActive(false);

                    Hint_Controller.GetInstance().Set_HintClear(7);
                }
                return false;
            }
            break;
        }

        return true;
    }

    public override void Find()
    {
        // The && short-circuits, so IsCanFind and its side effects run only for objects that
        // IsExist accepts.
        if(IsExist() && IsCanFind())
        {
            if( b_isSecretItem == false )
            {
                // The UI is given the GameObject's name, so scene object names must match item
                // identifiers.
                UI_GetItem.GetInstance().Set_Get_Item( this.gameObject.name );
            }
            else
            {
                // Slot indexes restart per name prefix: c1_ names use 0 to 3, and c2_ names use 0
                // to 3 again. A secret item whose name matches none of these gets no UI and no
                // flag, but still continues to the stage effects.
                if( gameObject.name.Equals("c1_hidden_card") )
                {
                    // Set on the shared object before the UI call, in every branch below.
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 0 );
                }
                else if( gameObject.name.Equals("c1_hidden_lever") )
                {
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 1 );
                }
                else if( gameObject.name.Equals("c1_hidden_pandent") )
                {
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 2 );
                }
                else if( gameObject.name.Equals("c1_hidden_key") )
                {
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 3 );
                }
                else if( gameObject.name.Equals("c2_hidden_key") )
                {
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 0 );
                }
                else if( gameObject.name.Equals("c2_hidden_pendant") )
                {
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 1 );
                }
                else if( gameObject.name.Equals("c2_hidden_battery") )
                {
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 2 );
                }
                else if( gameObject.name.Equals("c2_hidden_hammer") )
                {
                    COMMON.Common.Shared.m_IsGetSecretItem = true;
                    UI_GetItem.GetInstance().Set_Get_SecretItem( this.gameObject.name, 3 );
                }
            }

            // Runs after the get-item UI. Branches that return skip base.Find and the sprite and
            // collider disabling at the end.
            switch(InGameManager.CurStage)
            {
            case 1:
                if(gameObject.name.Equals("s1_sprinkling_2"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Water_WateringPot );
                    // Completes the stage 1 watering gate from IsCanFind: the cursor sprite is
                    // reset and the in-use item is consumed.
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    Inventory.Shared.RemoveUsingItem();
                }
                else if(gameObject.name.Equals("s1_key2"))
                {
                    // GameObject.Find only returns active objects, so "faucet_key2" must be active
                    // in the scene when this key is collected.
                    GameObject.Find("faucet_key2").SetActive(false);
                }
                else if(gameObject.name.Equals("s1_worm"))
                {
                    // Deactivates the parent, which also hides this child. Returning skips
                    // base.Find and the final sprite and collider calls.
                    transform.parent.gameObject.SetActive(false);
                    return;
                }
                break;

            case 2:
                if(gameObject.name.Equals("s2_boskey_1"))
                {
                    Hint_Controller.GetInstance().Set_HintClear(3);
                }
                else if(gameObject.name.Equals("s2_machin_key"))
                {
                    Hint_Controller.GetInstance().Set_HintClear(5);
                }
                break;

            case 3:
                if(gameObject.name.Equals("s3_carkey"))
                {
                    affectedObjs[0].SendMessage("Set_PopupSuccess");
                }
                else if(gameObject.name.Equals("s3_cask_3"))
                {
                    // Deactivated and returned early. Unlike "s3_gear" below, these two items
                    // never reach base.Find.
                    gameObject.SetActive(false);
                    return;
                }
                else if(gameObject.name.Equals("s3_bottle"))
                {
                    gameObject.SetActive(false);
                    return;
                }                
                else if(gameObject.name.Equals("s3_gear"))
                {
                    // No return here, so base.Find and the sprite and collider disabling still run
                    // on the now inactive object.
                    gameObject.SetActive(false);
                }
                else if(gameObject.name.Equals("s3_key2"))
                {
                    Hint_Controller.GetInstance().Set_HintClear(4);
                }
                break;

            case 4:
                if(gameObject.name.Equals("s4_wire_4"))
                {
                    Hint_Controller.GetInstance().Set_HintClear(6);

                    // Here the cursor reset passes true before consuming "s4_wire_3", which
                    // IsCanFind required to be in use.
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
                    Inventory.Shared.RemoveUsingItem();

                    gameObject.SetActive(false);
                }
                else if(gameObject.name.Equals("s4_key"))
                {
                    Hint_Controller.GetInstance().Set_HintClear(2);
                }
                break;

            case 5:
                break;

            case 6:
                if(gameObject.name.Equals("s6_pipe"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    Inventory.Shared.RemoveUsingItem();

                    // Toggles this object's sprite instead of hiding it, and returns before
                    // base.Find, so the pipe is not removed the way a normal pickup is.
                    Sprite_OnOff();
                    return;
                }
                break;

            case 8:
                if(gameObject.name.Equals("s8_tape_1"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Drawer2 );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
                    Inventory.Shared.RemoveUsingItem();
                }
                break;

            case 11:
                // All five fish notify the same receiver, and only when affectedObjs has an entry.
                // "s1_key" below indexes affectedObjs[0] without that check, so it expects at
                // least one entry.
                if( gameObject.name.Equals("s1_fish_1") || 
                    gameObject.name.Equals("s1_fish_2") ||
                    gameObject.name.Equals("s1_fish_3") ||
                    gameObject.name.Equals("s1_fish_4") ||
                    gameObject.name.Equals("s1_fish_5") )
                {
                    if(affectedObjs.Count > 0)
                    {
                        affectedObjs[0].SendMessage("Get_Fish");
                    }
                }
                else if( gameObject.name.Equals("s1_key") )
                {
                    affectedObjs[0].SendMessage("Get_Key");
                }
                break;

            case 13:
                if(gameObject.name.Equals("c2_hidden_pendant"))
                {
                    Hint_Controller.GetInstance().Set_HintClear(6);
                }
                break;

            case 15:
                // Completes the shovel gate from IsCanFind by playing the sound and consuming the
                // shovel.
                if(gameObject.name.Equals("s5_coal"))
                {
                    SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Drawer );
                    TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
                    Inventory.Shared.RemoveUsingItem();
                }
                break;
            }

            // Shared ending for every pickup that did not return early: base handling first, then
            // this object's sprite and collider are turned off.
            base.Find();
            EnableSprite(false);
            EnableCollider(false);
        }
    }

    public bool IsShowing()
    {
        return b_isShowing;
    }
    /// <summary>
    /// Sets the flag and the active state together, so IsShowing always reports what Show last
    /// applied.
    /// </summary>
    public void Show(bool b_show)
    {
        b_isShowing = b_show;
        gameObject.SetActive(b_show);
    }

    void Select_Damage()
    {
        // The IsDamage check keeps repeated taps from starting a new damage effect while one is
        // still running.
        if( DamageController.IsDamage == false )
        {
            DamageController.GetInstance().Show_DamageType_1( 0, DamageEnd );
        }
    }
    /// <summary>
    /// Passed as the completion callback to Show_DamageType_1; its body performs no action.
    /// </summary>
    void DamageEnd()
    {

    }
}
