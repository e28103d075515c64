/*
 * Opens a popup when this scene object is used and, when the popup reports a step, changes the
 * scene objects tied to it. Find stops while the shared m_isPopupAni flag is set, then asks
 * IsCanFind, which may change objects, play a sound or use up an item instead of letting the popup
 * open. If allowed, Find shows m_UI_Popup_Base, registers Success and Fail, and pushes a starting
 * state into it. Success receives a step index and, by stage id and this GameObject's exact name,
 * toggles affectedObjs entries, swaps Spine animations or messages other objects. Set_Gimic runs
 * the delayed steps started by Invoke.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

/// <summary>
/// Members used here but not declared in this class, such as affectedObjs, m_UI_Popup_Base,
/// EnableCollider, EnableSprite and Sprite_OnOff, come from Obj or its bases. Every method reads
/// InGameManager.CurStage on each call instead of storing a stage, and matches the GameObject name
/// case by case. So one component type serves every stage, and renaming a scene object changes
/// which branch runs for it.
/// </summary>
public class Obj_Popup : Obj
{

    /// <summary>
    /// Per-instance lock read only by the stage 20 Popup_Machine branch of IsCanFind. It starts
    /// true and becomes false once s10_key2 is the item in use for that call. No code in this class
    /// sets it back to true, so the unlock lasts as long as this component exists.
    /// </summary>
    private bool m_isLock = true;

    /// <summary>
    /// Clears the m_UI_Popup_Base reference when Unity destroys this component, so this object
    /// stops holding the popup it used.
    /// </summary>
    void OnDestroy ()
    {
        // Only this reference is cleared; affectedObjs and the shared flag are left as they are.
        m_UI_Popup_Base = null;
    }

    /// <summary>
    /// Gate called by Find: returning false stops the popup from opening. For several objects the
    /// gate itself performs the interaction, such as swapping affectedObjs entries, playing a stage
    /// sound, starting damage or consuming an item. It then returns false, so that call is spent on
    /// the step and no popup appears. Any stage or name not matched below falls through to the
    /// final return true.
    /// </summary>
    protected override bool IsCanFind ()
    {
        switch(InGameManager.CurStage)
        {
            // Stage 3 has no gate; the case only breaks, which leads to return true.
            case (int)SCENE_ID.eSCENE_STAGE_3:
            break;
            // Only safedoor_1 is checked in this stage; every other stage 8 name falls through to
            // true. For safedoor_1 affectedObjs needs at least four entries, because slots 1 to 3
            // are read or set.
            case (int)SCENE_ID.eSCENE_STAGE_8: // 차원문 획득 
            {
                // Three outcomes for safedoor_1. With affectedObjs[1] active, the call swaps [1]
                // off and [2], [3] on, hides this object and returns false. With [1] inactive, the
                // popup opens only while [2] is also inactive.
                if( name.Equals( "safedoor_1" ) )
                {
                    if( true == affectedObjs[1].activeSelf )
                    {
                        // The sound plays before the objects change, within the same call, so both
                        // happen in the same frame.
                        SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S3_29_s19 );
                        affectedObjs[1].SetActive( false );
                        affectedObjs[2].SetActive( true );
                        affectedObjs[3].SetActive( true );

                        // Disabling the Collider2D and SpriteRenderer keeps this GameObject and
                        // script active while the object disappears from view and from 2D physics
                        // queries.
                        GetComponent<Collider2D>().enabled = false;
                        GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        // Once [2] has been turned on by the swap branch, this path blocks the
                        // popup on every later call. Trace: first call with [1] active swaps and
                        // returns false; each later call sees [1] inactive and [2] active and also
                        // returns false.
                        if( true == affectedObjs[2].activeSelf )
                            return false;

                        return true;
                    }

                    // Reached only after the swap branch above, so the call that performs the swap
                    // never opens the popup.
                    return false;
                }
           
            }
            break;
            // Only Popup_Spike is gated in this stage.
            case (int)SCENE_ID.eSCENE_STAGE_12: // 양탄자 
            {
                // The first call made while affectedObjs[0] is active plays the sound, swaps [0]
                // off and [1] on, and returns false. After that [0] stays off, the branch is
                // skipped and the popup opens. So the popup opens from the second call on.
                if( name.Equals( "Popup_Spike" ) )
                {
                    if( true == affectedObjs[0].activeSelf )
                    {
                        SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock );
                        // Success for Popup_Spike later uses slot 2, so this object needs at least
                        // three entries.
                        affectedObjs[0].SetActive( false );
                        affectedObjs[1].SetActive( true );

                        return false;
                    }
                }
            }
            break;
            // Same one-time pattern as Popup_Spike in stage 12, with a different sound.
            case (int)SCENE_ID.eSCENE_STAGE_13: // 벽 팡지 
            {
                // The first call while affectedObjs[0] is active swaps [0] for [1] and blocks the
                // popup; later calls open it. Success for the same name uses slots 2 to 5.
                if( name.Equals( "Popup_Handleboard" ) )
                {
                    if( true == affectedObjs[0].activeSelf )
                    {
                        SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_PictureLock_Success );
                        affectedObjs[0].SetActive( false );
                        affectedObjs[1].SetActive( true );

                        return false;
                    }
                }
            }
            break;
            // Only Popup_Glass is gated in this stage.
            case (int)SCENE_ID.eSCENE_STAGE_14: // 옷장 
            {
                // While affectedObjs[0] stays active, each call goes to Select_Damage and the
                // popup never opens. No Popup_Glass branch in this class deactivates [0]; Success
                // for this name only touches slots 1 to 7.
                if( name.Equals( "Popup_Glass" ) )
                {
                    if( true == affectedObjs[0].activeSelf )
                    {
                        // Select_Damage does nothing if damage is already showing, and this branch
                        // still returns false in that case.
                        Select_Damage();

                        return false;
                    }
                }
            }
            break;


            // Two names are gated in this stage; every other stage 20 name opens normally.
            case (int)SCENE_ID.eSCENE_STAGE_20: // 살인마 
            {
                // 열쇠 
                if( name.Equals( "Popup_Bookshelf" ) )
                {
                    // Popup_Bookshelf opens only while affectedObjs[1] is active. With it inactive
                    // the call returns false and changes nothing.
                    if( affectedObjs[1].activeSelf )
                        return true;

                    return false;
                }
                else if( name.Equals( "Popup_Machine" ) )   // 상자      
                {
                    // 열쇠2 
                    if( false == affectedObjs[1].activeSelf )
                    {
                        // Popup_Machine needs three calls to open while affectedObjs[1] starts
                        // inactive. Call 1, with s10_key2 in use, plays a sound, updates the touch
                        // item sprite, unlocks and removes the item. Call 2 finds m_isLock false
                        // and swaps [0] off and [1] on. Call 3 skips this block because [1] is
                        // active and falls through to true. Without the item in use, call 1
                        // changes nothing and still returns false.
                        if( m_isLock )
                        {
                            // IsUsingItem is asked for this exact item name; any other item in use
                            // leaves the lock set.
                            if( Inventory.Shared.IsUsingItem( "s10_key2" ) )
                            {
                                SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S1_WardrobeOpen );
                                // This runs before RemoveUsingItem, so Get_UsingItemName is asked
                                // while the item is still in use.
                                TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );

                                // The lock is cleared before the item is removed, and the swap
                                // itself waits for the next call.
                                m_isLock = false;

                                Inventory.Shared.RemoveUsingItem();
                            }
                        }
                        else
                        {
                            // Runs only on a call after the unlock, so the unlock and the swap
                            // never happen in the same call.
                            SoundManager.GetInstance().Play_Stage_SE( COMMON.eSE_InGame.eSE_S3_31_s74 );
                            affectedObjs[0].SetActive( false );
                            affectedObjs[1].SetActive( true );
                        }

                        // Every path taken while [1] is inactive ends here, so neither the unlock
                        // call nor the swap call opens the popup.
                        return false;
                    }
                }
            }
            break;
        }


        // Any stage without a case, and any name not matched inside a case, may open the popup.
        return true;
    }

    /// <summary>
    /// Starts damage type 1 through DamageController, passing DamageEnd as its completion callback.
    /// A call while DamageController.IsDamage is true does nothing, so repeated calls during the
    /// effect start no second one.
    /// </summary>
    private void Select_Damage()
    {
        if( false == DamageController.IsDamage )
        {
            DamageController.GetInstance().Show_DamageType_1( 0, DamageEnd ); // 0 : 누르지않도록
        }
    }

    /// <summary>
    /// Completion callback handed to Show_DamageType_1. Its body is empty, so the end of the damage
    /// effect changes nothing on this object.
    /// </summary>
    private void DamageEnd()
    {
    }
    #region Find
    /// <summary>
    /// Entry point when the object is used. First the shared m_isPopupAni flag blocks all popups.
    /// Then IsCanFind may consume the call. Only after both checks is the popup shown and wired,
    /// and the stage block below sets its starting state. Set_Func is given this object's Success
    /// and Fail on every Find that gets this far.
    /// </summary>
    public override void Find()
    {
        // The flag is reached through the static COMMON.Common.Shared, not through this object.
        // Set_Gimic sets it true between its two Wall steps, and Find returns here for that whole
        // time.
        if( COMMON.Common.Shared.m_isPopupAni )
            return;

        // IsCanFind may already have changed scene objects before returning false, so returning
        // here does not mean nothing happened.
        if( !IsCanFind() )
            return;

        // Show_Popup comes before Set_Func, and the stage block runs after both. So any Set_Gimic
        // or SendMessage below targets a popup that is already shown and already has its
        // callbacks.
        m_UI_Popup_Base.Show_Popup();
        m_UI_Popup_Base.Set_Func(Success, Fail);

        // Starting state for specific popups. Stages without a case, and cases whose names do not
        // match, leave the popup as Show_Popup left it.
        switch(InGameManager.CurStage)
        {
            // For bell_1, Button_On is sent only while affectedObjs[0] is active.
            case (int)SCENE_ID.eSCENE_STAGE_2:
            {
                // 종
                if(name.Equals("bell_1"))
                {
                    // SendMessage looks Button_On up by name, at runtime, on the components of the
                    // popup's GameObject, so the receiver must keep that exact method name.
                    if(affectedObjs[0].activeSelf)
                        m_UI_Popup_Base.gameObject.SendMessage("Button_On");
                }
                    
                break;
            }
            // Stage 3 sets no starting state; the case only breaks.
            case (int)SCENE_ID.eSCENE_STAGE_3: 
            {
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_6: // 플래시 
            {
                // Set_Tablet is sent by name, with the same runtime lookup as Button_On, and only
                // while affectedObjs[0] is active.
                if( name.Equals("s1_1_tablet") )
                {
                    if( true == affectedObjs[0].activeSelf )
                        m_UI_Popup_Base.gameObject.SendMessage( "Set_Tablet" );
                }
                
            }
            break;
            // Stage 15 chooses a Set_Gimic value from which affectedObjs entries are active when
            // the popup opens.
            case (int)SCENE_ID.eSCENE_STAGE_15: // 강공장 
            {
                // Popup_Machine calls Set_Gimic(0) only while affectedObjs[0] is active; otherwise
                // nothing is sent.
                if( name.Equals( "Popup_Machine" ) )
                {
                    if( true == affectedObjs[0].activeSelf )
                    {
                        m_UI_Popup_Base.Set_Gimic( 0 );
                    }
                }
                else if( name.Equals( "Popup_Liquid" ) )
                {
                    // Popup_Liquid sends the index of the first active entry among
                    // affectedObjs[0], [1], [2], checked in that order, or -1 when none is active.
                    // Example: [0] off, [1] on, [2] on gives Set_Gimic(1), because [2] is not
                    // checked once [1] matches.
                    if( true == affectedObjs[0].activeSelf )
                    {
                        m_UI_Popup_Base.Set_Gimic( 0 );
                    }
                    else if( true == affectedObjs[1].activeSelf )
                    {
                        m_UI_Popup_Base.Set_Gimic( 1 );
                    }
                    else if( true == affectedObjs[2].activeSelf )
                    {
                        m_UI_Popup_Base.Set_Gimic( 2 );
                    }
                    else
                    {
                        m_UI_Popup_Base.Set_Gimic( -1 );
                    }
                }
            }
            break;
            // Popup_Lever here calls Set_Gimic(0) only while affectedObjs[0] is active. The same
            // name appears in stages 15 and 18 of Success with different slot layouts.
            case (int)SCENE_ID.eSCENE_STAGE_16: // 욕실 
            {
                // 레버 
                if( name.Equals( "Popup_Lever" ) )
                {
                    if( true == affectedObjs[0].activeSelf )
                    {
                        m_UI_Popup_Base.Set_Gimic( 0 );
                    }
                }
            }
            break;
            // Each of the three names checks a different slot before calling Set_Gimic(0):
            // Popup_Xrayboard checks slot 4, Popup_Generator slot 1 and Popup_Door_lock slot 0.
            case (int)SCENE_ID.eSCENE_STAGE_19: // 지하실 출발점 
            {
                if( name.Equals( "Popup_Xrayboard" ) )
                {
                    if( true == affectedObjs[4].activeSelf ) // 게임과 s23 이미지 체크 
                    {
                        m_UI_Popup_Base.Set_Gimic( 0 );
                    }
                }
                else if( name.Equals( "Popup_Generator" ) )
                {
                    // Success index 0 for Popup_Generator turns on [0] and [2] but not [1], so it
                    // does not change this check.
                    if( true == affectedObjs[1].activeSelf ) // 발전기 
                    {
                        m_UI_Popup_Base.Set_Gimic( 0 );
                    }
                }
                else if( name.Equals( "Popup_Door_lock" ) )
                {
                    if( true == affectedObjs[0].activeSelf ) // 문 
                    {
                        m_UI_Popup_Base.Set_Gimic( 0 );
                    }
                }
            }
            break;


            // Stages with no starting state end here.
            default :
            break;
        }
    }
    #endregion

    // 완료후 
    private void Success(int _index)
    {
        // Callback given to Set_Func. The popup calls it with a step index, and the switch picks
        // the stage, then the object name, then the index. Indices not listed for a name do
        // nothing, except where an else branch takes every other value. Each branch indexes
        // affectedObjs directly, so that object's list must reach the highest slot used, or the
        // call throws an out-of-range exception.
        switch(InGameManager.CurStage)
        {
            case (int)SCENE_ID.eSCENE_STAGE_1:
            {
                // For wardrobe_door_1, index 0 goes to the inherited Sprite_OnOff. Index 1 needs
                // an S1_KeyLock component on affectedObjs[0], since GetComponent returns null when
                // none is attached. Index 2 hides that same slot.
                if(name.Equals("wardrobe_door_1"))
                {
                    if(_index == 0) // 워드겅 열리기 
                    {
                        Sprite_OnOff();
                    }
                    else if(_index == 1) // 추 이미지 
                    {
                        affectedObjs[0].GetComponent<S1_KeyLock>().Set_PendantCoverImage();
                    }
                    else if( _index == 2 ) // 워드겅에서 열쇠 얻으면 포스트잇 파일 없어짐 ( 특정 경우 )
                    {
                        affectedObjs[0].SetActive( false );
                    }
                }
                else if(name.Equals("frame_1"))
                {
                    // frame_1 works as a sequence: index 0 shows [0], index 1 replaces it with [1]
                    // and [2], and index 2 removes [2], leaving only [1] of the three.
                    if(_index == 0) // s1_0x 그림 ON 그 대 그림 사라지게 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1)
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 2) // 옆 그림 
                    {
                        affectedObjs[2].SetActive(false);
                    }
                }
                break;
            }
            // Several stage 2 branches chain into another object by sending Set_IsPuzzle_UnLock
            // and then Find to an affectedObjs entry. Both are found by name at runtime, and in
            // every such chain the unlock message goes first.
            case (int)SCENE_ID.eSCENE_STAGE_2:
            {
                // cardpos_light_1 toggles this object's own sprite through Sprite_OnOff, then
                // unlocks affectedObjs[0] and sends it a single Find.
                if(name.Equals("cardpos_light_1"))
                {
                    if(_index == 0) // - [ ] 액자_카드키 먹히고 슬롯 번호판 전조등 보이기 
                    {
                        Sprite_OnOff();
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find"); // 앞판 열기 
                    }
                }
                else if(name.Equals("monitor_2"))
                {
                    // Turns off this object's own collider through EnableCollider(false) and shows
                    // [0] and [1].
                    if(_index == 0) // 모니터 없어지고 히스토리보드 생김 
                    {
                        EnableCollider(false);
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if(name.Equals("bell_1"))
                {
                    // Unlocks affectedObjs[1], then sends Find to it twice in a row, so the
                    // receiver handles two separate Find calls in the same frame.
                    if( _index == 0 ) // 현재것 사라지고 종 바닥에 떨어진다 
                    {
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock"); // collder on 
                        affectedObjs[1].SendMessage("Find"); // 끼우는 팝업 
                        affectedObjs[1].SendMessage("Find");
                    }
                }
                else if(name.Equals("machinepress_1"))
                {
                    // Swaps [0] off and [1] on; nothing here swaps them back.
                    if( _index == 0 ) // 키 없는 모습 on
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }  
                }
                else if( name.Equals( "box_1_1" ) )
                {
                    // Hides this object's sprite with EnableSprite(false) and shows [0]; this
                    // branch does not touch the collider.
                    if( _index == 0 ) // 연필 
                    {
                        EnableSprite( false );
                        affectedObjs[0].SetActive( true );
                    }  
                }
                break;
            }
            // Stage 3 includes Spine_Rail and Spine_Rail_2, which share one branch, and Spine_Gear
            // and box_1, whose else branches react to every index other than 0.
            case (int)SCENE_ID.eSCENE_STAGE_3:
            {
                // door1_lock unlocks affectedObjs[0] and sends it one Find.
                if(name.Equals("door1_lock"))
                {
                    if(_index == 0) // 차량열기 
                    {
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                    }
                }
                else if(name.Equals("SawToothedWheel"))
                {
                    // Hides [0]; other indices are ignored for SawToothedWheel.
                    if(_index == 0) // 톱니 
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if(name.Equals("car_door_2"))
                {
                    if(_index == 0)
                    {
                        // Disables only the SpriteRenderer of [0], leaving that GameObject and its
                        // other components active, then shows [1].
                        affectedObjs[0].GetComponent<SpriteRenderer>().enabled = false;
                        affectedObjs[1].SetActive(true);
                    }
                }
                else if(name.Equals("Spine_Gear"))
                {
                    // Index 0 sends Set_UseGearParts to [0]. Any other index, including negative
                    // ones, sends Set_UseNotGearParts.
                    if(_index == 0) // 바닥에 뜻애 규랴 
                    {
                        affectedObjs[0].SendMessage("Set_UseGearParts");
                    }
                    else
                    {
                        affectedObjs[0].SendMessage("Set_UseNotGearParts"); // 바닥에 뜻 지웟다가 부품 넣음 
                    }
                }
                else if(name.Equals("box_1"))
                {
                    // Index 0 shows [0] and [1]. Any other index hides [1] but leaves [0] on, so
                    // after an open then a close only [0] remains.
                    if(_index == 0) // 뚜껑열림
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                    else // 뚜껑닫힘
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if(name.Equals("Oilhole"))
                {
                    // Indices 0, 1 and 2 form a cycle on [0] and [1]: 0 shows [0], 1 swaps [0] for
                    // [1], 2 hides [1]. After that, index 0 can show [0] again.
                    if(_index == 0) // sjp_btn_Oilhole 없어질때  s22_02 켜지기 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 루개 없어지면서 기름 넣기 선택지로 전환 
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2) // 루개없어지고 기본 상태로 전환 
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if(name.Equals("Water"))
                {
                    // Index 0 shows [1] and index 1 hides [0]; the two slots are set
                    // independently.
                    if(_index == 0) // 물주기 
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 1) // 탭밸브 변경 
                    {
                        affectedObjs[0].SetActive(false);
                    }
                }
                else if(name.Equals("Spine_Rail") || name.Equals("Spine_Rail_2"))
                {
                    ///(4)	좌우 스크롤 스테이지
                    if(_index == 0)
                    {
                        // Spine_Rail and Spine_Rail_2 share this layout. Indices 0, 1 and 3 turn
                        // on [0], [1] and [2]; index 2 turns [1] back off. Nothing here hides [0]
                        // or [2].
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) //sjp_btn_Rail_02   s22_01   없어지고   s22_02   등장
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2) //sjp_btn_Rail_02   s22_02   없어지고   sjp_btn_Rail_01   등장
                    {
                        affectedObjs[1].SetActive(false);
                    }
                    else if(_index == 3) //sjp_btn_Rail_01   s22_02     없어지고 s22_01   등장
                    {
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if( name.Equals( "SecretKey" ) )
                {
                    // Shows [0], then unlocks [1] and sends it two Find calls, the same chain used
                    // for bell_1 in stage 2.
                    if( _index == 0 ) // 비밀상자
                    {
                        affectedObjs[0].SetActive( true ); // :열쇠등장 
                        affectedObjs[1].SendMessage( "Set_IsPuzzle_UnLock" );
                        affectedObjs[1].SendMessage( "Find" ); // 뚜껑 열기 
                        affectedObjs[1].SendMessage( "Find" );
                    }  
                }
                break;
            }
            // In stage 4, s3_1_panel_1 and s3_2_board_1 have identical branches. Index 0 hides
            // [0], index 1 disables only this object's SpriteRenderer, and index 2 hides [1].
            case (int)SCENE_ID.eSCENE_STAGE_4:
            {
                if(name.Equals("s3_1_panel_1"))
                {
                    if(_index == 0) // 레버켜짐 
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if(_index == 1) //오른쪽 눌림 상태 
                    {
                        GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else if(_index == 2) // 왼쪽 스위치 
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if(name.Equals("Shield"))
                {
                    // Shield uses six slots. Index 0 shows [4] and index 3 hides [5]. Index 1
                    // swaps [0] for [1] and index 2 hides [1]. Index 4 swaps [2] for [3] and index
                    // 5 hides [3].
                    if(_index == 0) // 방패있는 건방진 닥스훤드  
                    {
                        affectedObjs[4].SetActive(true);
                    }
                    else if(_index == 1) // 방패 있는 건방진 닥스훤드 선택시 방패 생김 
                    {
                        affectedObjs[0].SetActive(false); // sjp_41_6_box_1
                        affectedObjs[1].SetActive(true); //4100_2
                    }
                    else if(_index == 2) // 선택지 
                    {
                        affectedObjs[1].SetActive(false); // 삭제 
                    }
                    else if(_index == 3) // 방패 없는 건방진 닥스훤드 
                    {
                        affectedObjs[5].SetActive(false);
                    }
                    else if(_index == 4) // 선택지 
                    {
                        affectedObjs[2].SetActive(false); // 선택지 없어짐 
                        affectedObjs[3].SetActive(true); // 방패 받은 후 
                    }
                    else if(_index == 5) // 종료  
                    {
                        affectedObjs[3].SetActive(false);
                    }
                }
                else if(name.Equals("table_Popup"))
                {
                    // Index n from 0 to 2 activates affectedObjs[n]; no branch here turns them off
                    // again.
                    if(_index == 0) // 대사 선택지 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 받기 
                    {
                        affectedObjs[1].SetActive(true);
                    }

                    else if(_index == 2) // 안받기 
                    {
                        affectedObjs[2].SetActive(true);
                    }
                }
                else if(name.Equals("s3_2_board_1"))
                {
                    if(_index == 0) // 레버켜짐 
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if(_index == 1) //오른쪽 눌림 상태 
                    {
                        GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else if(_index == 2) // 왼쪽 스위치 
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if(name.Equals("s3_2_switch_1"))
                {
                    ///(6)	퍼즐 스테이지(4).
                    if(_index == 0) //sjp_btn_Switch_02 라이터 갖다대 
                    {
                        // s3_2_switch_1 needs eight slots. Index 1 hides this sprite and [1], then
                        // shows [2] and [3]. Indices 2 and 3 hide [4] and [5]. Index 5 and index 6
                        // mirror each other on [6] and [7].
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true); // sjp_btn_Switch_03
                    }
                    else if(_index == 1) // sjp_btn_Switch_03
                    {
                        GetComponent<SpriteRenderer>().enabled = false;
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true); // sjp_btn_Switch_04
                        affectedObjs[3].SetActive(true); // sjp_btn_Switch_05
                    }
                    else if(_index == 2) // sjp_btn_Switch_04
                    {
                        affectedObjs[4].SetActive(false);
                    }
                    else if(_index == 3) // sjp_btn_Switch_05
                    {
                        affectedObjs[5].SetActive(false);
                    }
                    else if(_index == 4) // 문 닫힘 
                    {
                        affectedObjs[3].SetActive(false);
                    }
                    else if(_index == 5) // 문 열림 
                    {
                        affectedObjs[6].SetActive(true);
                        affectedObjs[7].SendMessage("Set_Open");
                        // Setting AnimationName on the SkeletonAnimation switches [7] to that
                        // Spine animation. Set_Open is sent first, so its receiver runs before the
                        // switch. Index 6 undoes this with Set_Close and ani_1_1.
                        affectedObjs[7].GetComponent<SkeletonAnimation>().AnimationName = "ani_1_2";
                    }
                    else if(_index == 6) // 문 닫힘 
                    {
                        affectedObjs[6].SetActive(false);
                        affectedObjs[7].SendMessage("Set_Close");
                        affectedObjs[7].GetComponent<SkeletonAnimation>().AnimationName = "ani_1_1";
                    }
                }
                else if(name.Equals("SecretDoor_lock"))
                {
                    // Index 0 unlocks [0] and sends it two Find calls; index 1 only shows [1].
                    if(_index == 0) // 탈출문  열림 
                    {
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[0].SendMessage("Find");
                    }
                    else if(_index == 1) // 문크게 나타남 
                    {
                        affectedObjs[1].SetActive( true );
                    }
                }
                break;
            }
            // Besides plain toggles, stage 5 holds the Wall sequence, the only place in this class
            // that schedules Set_Gimic with Invoke.
            case (int)SCENE_ID.eSCENE_STAGE_5: // 2층 지동문 어릭 
            {
                if(name.Equals("puzzle_3"))
                {
                    // Index 0 shows [0] and [1]; index 1 hides [1] and leaves [0] on.
                    if(_index == 0) // 번호판 열기 
                    {
                        affectedObjs[0].SetActive(true);
                        affectedObjs[1].SetActive(true);
                    }
                    else if( _index == 1) // done 종료 
                    {
                        affectedObjs[1].SetActive(false);
                    }
                }
                else if(name.Equals("Dragon"))
                {
                    // Indices 0 and 1 show and hide [0]. Index 2 unlocks [1] and sends it two Find
                    // calls.
                    if(_index == 0) // 드레곤 사라지고 손 다시나옴 
                    {
                        affectedObjs[0].SetActive( true );
                    }
                    else if( _index == 1 ) // 손 없는 그림으로 변경 
                    {
                        affectedObjs[0].SetActive( false );
                    }
                    else if( _index == 2 ) // 컬랙션 발판 켜기 
                    {
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find"); // 발판 팝업
                        affectedObjs[1].SendMessage("Find");
                    }  
                }
                else if(name.Equals("desk_1"))
                {
                    // Hides [0]; other indices are ignored for desk_1.
                    if(_index == 0) // 강철 off 
                    {
                        affectedObjs[0].SetActive( false );
                    }
                }

                ///(5)	러스트 움직이는 스테이지
                else if(name.Equals("Wall"))
                {
                    // Index 0 shows [0]. Index 1 and the delayed Set_Gimic runs then read and set
                    // [0]'s SkeletonAnimation, so that component must be on it.
                    if( _index == 0 ) // 서랍 평범  
                    {
                        affectedObjs[0].SetActive( true );
                    }
                    else if( _index == 1 ) // 천장 새총 이후 
                    {
                        // Sets ani_2_2 and schedules Set_Gimic after three seconds; Invoke needs a
                        // parameterless method with that exact name. Trace: Success(1) at 0 s sets
                        // ani_2_2. At 3 s Set_Gimic sees ani_2_2, calls the popup's Set_Gimic(0),
                        // sets ani_2_3, raises m_isPopupAni and schedules itself again. At 4 s it
                        // sees ani_2_3, calls Set_Gimic(0) again, sets ani_2_4 and clears the
                        // flag.
                        affectedObjs[0].GetComponent<SkeletonAnimation>().AnimationName = "ani_2_2";
                        Invoke( "Set_Gimic", 3f ); // ani_2_3 그대로 놔두기 
                    }
                    else if( _index == 2 ) // m3_7 대사
                    {
                        // Index 2 sets ani_2_3 directly. If a scheduled Set_Gimic runs after this,
                        // it takes the ani_2_3 branch: it calls Set_Gimic(0) once and clears
                        // m_isPopupAni.
                        affectedObjs[0].GetComponent<SkeletonAnimation>().AnimationName = "ani_2_3";
                    }
                }
                else if(name.Equals("puzzle_frame_2"))
                {
                    // Index 0 swaps [0] for [1], and index 1 hides [1], leaving neither on.
                    if(_index == 0)
                    {  
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true); // 그림 사라짐 
                    }
                    else if(_index == 1)
                    {  
                        affectedObjs[1].SetActive(false);
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_6: // 1층 
            {
                // Index 0 disables this object's SpriteRenderer and shows [0] and [1]; index 1
                // hides [1] again.
                if(name.Equals("s1_1_frame_1"))
                {
                    if(_index == 0) // s1_1_frame_1_right이 un_Using
                    {  
                        GetComponent<SpriteRenderer>().enabled = false;
                        affectedObjs[0].SetActive(true); // 색연필 이것저것
                        affectedObjs[1].SetActive(true); // 종이 뒤집고 
                    }
                    else if(_index == 1) // 종이 뒷면 끄고 
                    {
                        affectedObjs[1].SetActive(false);
                    }
                    
                }
                else if(name.Equals("BatterySwitch"))
                {
                    // Index 0 shows [0]. Index 1 unlocks [1] and sends it two Find calls.
                    if(_index == 0) // 스위치 회전 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 배터리 받아넣은 뒤 팝업 종료 
                    {
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find");
                        affectedObjs[1].SendMessage("Find");
                    }
                }
                else if(name.Equals("s1_1_safe_1"))
                {
                    // s1_1_safe_1 uses five slots. Indices 1 and 2 show [1] and [2]. Index 3 is
                    // the cleanup step: it hides this sprite, [1] and [2], and shows [3]. Index 4
                    // hides [4].
                    if(_index == 0) // 빔 레이저 몸으로 막음 
                    {
                        affectedObjs[0].SetActive(false);
                    }
                    else if(_index == 1) // 굳어진 상태, 걸레 사용 
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2)
                    {
                        affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 3) // 굳어진 액취 
                    {
                        GetComponent<SpriteRenderer>().enabled = false;
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                    }
                    else if(_index == 4) // 자물쇠 비활성화
                    {
                        affectedObjs[4].SetActive(false);
                    }
                }
                else if(name.Equals("s1_2_safe_1"))
                {
                    // Index 0 shows [0]. Index 1 hides this object's SpriteRenderer and shows [1].
                    // Index 2 hides [2].
                    if(_index == 0) // 굳은액체 보여 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 굳은액체 사라짐 금고 힌트 
                    {
                        GetComponent<SpriteRenderer>().enabled = false;
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2) // 굳은액체 비활성화 
                    {
                        affectedObjs[2].SetActive(false);
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_7:
            {
                // Index 0 shows [0]. Index 1 sets four slots at once: [1] and [3] off, [2] and [4]
                // on.
                if(name.Equals("PopupLever"))
                {
                    if(_index == 0) // 레버팝업, 버튼 켜기 
                    {  
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 레버 do restart 레버 사라지고, 라이터는 씬 1로 돌아갈 수 있는 아이템으로 변경, 
                    {   
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(false);
                        affectedObjs[4].SetActive(true);
                    }
                }
                else if(name.Equals("PopupPuzzle"))
                {
                    // This stage 7 layout differs from PopupPuzzle in stage 9. Index 1 hides [1],
                    // shows [2], then unlocks [3] and sends it two Find calls.
                    if(_index == 0) // 옥상문 버튼 off
                    {
                       affectedObjs[0].SetActive(false); // 버튼 off
                    }
                    else if(_index == 1) // 옥상문 열기 
                    {
                       affectedObjs[1].SetActive(false);
                       affectedObjs[2].SetActive(true); // see font
                       affectedObjs[3].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[3].SendMessage("Find");
                       affectedObjs[3].SendMessage("Find");
                    }
                }
                else if(name.Equals("PopupClock"))
                {
                    // Shows [0]; no branch here hides it.
                    if(_index == 0) // 배터리 바로올라가기 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                }
                else if(name.Equals("PopupClearDoor"))
                {
                    // Index 0 shows [0]. Index 1 unlocks [1] and sends it a single Find.
                    if(_index == 0) // 버튼 다시 on
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 1층 이동 
                    {
                       affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[1].SendMessage("Find");
                    }
                }
                break;
            }     
            case (int)SCENE_ID.eSCENE_STAGE_8:
            {
                // Index 0 shows [0] and hides [1] in one step.
                if(name.Equals("PopupFrame")) // 액자 
                {
                    if(_index == 0) // 빈공간 s22_10번 백그라운드 보이기 그림 삭제 
                    {
                       affectedObjs[0].SetActive(true);
                       affectedObjs[1].SetActive(false);
                       
                    }
                }
                else if(name.Equals("PopupTape")) // font_db_8_28_tape
                {
                    // Only index 0 is handled, hiding [0].
                    if(_index == 0) 
                    {
                       affectedObjs[0].SetActive(false); // font_db_8_28_tape_1
                    }
                }
                else if(name.Equals("PopupFingerDoor")) // 손가락 지문식
                {
                    // Sets three slots, then unlocks [3] and sends it one Find. The object changes
                    // come before the chained Find.
                    if(_index == 0)
                    {
                       affectedObjs[0].SetActive(true); //sjp_btn_FingerButton
                       affectedObjs[1].SetActive(false); // s22_10_2
                       affectedObjs[2].SetActive(true); // sjp_btn_Font_db_8_10
                       affectedObjs[3].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[3].SendMessage("Find"); // 문 열기 
                    }
                }
                else if(name.Equals("PopupDoor_2"))
                {
                    // Here the order is reversed: [0] is unlocked and sent Find first, then [1],
                    // [2] and [3] are set.
                    if(_index == 0) //  문 열기 
                    {
                        affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[0].SendMessage("Find");
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true);
                    }
                }
                else if(name.Equals("safedoor_1"))
                {
                    // Hides [0] and shows [1]. These are slots that IsCanFind reads for
                    // safedoor_1, so with [1] now active the next call takes its swap branch
                    // instead of opening the popup.
                    if(_index == 0) // 차원문 플로팅 된 문 
                    {
                        affectedObjs[0].SetActive(false); // safedoor_1 
                        affectedObjs[1].SetActive(true);
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_9: // 추 받기 
            {
                // Index 0 hides [0] and shows [1] and [2]. Index 1 hides [3].
                if(name.Equals("PopupPuzzle")) // 메인퍼즐 
                {
                    if(_index == 0) // 선택지
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                       affectedObjs[2].SetActive(true); // popup_world_2
                    }
                    else if(_index == 1) // 2_6 실패 대사  
                    {
                       affectedObjs[3].SetActive(false); // clock_popup
                    }
                }
                else if(name.Equals("s2_2_floor_2"))
                {
                    // Shows [0] for s2_2_floor_2.
                    if(_index == 0) // 바닥 비밀 게임 판 보오기 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                }
                else if(name.Equals("PopupSecretPuzzle")) // 비밀방 퍼즐 
                {
                    if(_index == 0) // 역삼각뿔 추 
                    {
                        affectedObjs[0].SetActive(true);

                        // Reads the current Spine animation of [1]. It advances only when
                        // DataManager.Shard.Load_Data returns null for
                        // Chapter_1_Stage_9_GetSecretItem: ani3_1 becomes ani3_2 and ani3_3
                        // becomes ani3_4. Any other animation, or a non-null result, leaves the
                        // animation unchanged; [0] is shown in every case.
                        SkeletonAnimation _ani = affectedObjs[1].GetComponent<SkeletonAnimation>();

                        if( _ani.AnimationName.Equals("ani3_1") )
                        {
                            if( DataManager.Shard.Load_Data( "Chapter_1_Stage_9_GetSecretItem" ) == null )
                                _ani.AnimationName = "ani3_2";
                        }
                        else if( _ani.AnimationName.Equals("ani3_3"))
                        {
                            if( DataManager.Shard.Load_Data( "Chapter_1_Stage_9_GetSecretItem" ) == null )
                                _ani.AnimationName = "ani3_4";
                        }
                    }
                }
                else if(name.Equals("PopupWorldMap")) // 세계지도 퍼즐 
                {
                    // Shows [0] again.
                    if(_index == 0) // 완료 s2_11_popup_world_2 다시 표시
                    {
                        affectedObjs[0].SetActive(true);
                    }
                }
                else if(name.Equals("PopupLock")) // 게시판 비밀번호 
                {
                    // Three-step sequence. Index 0 replaces [0] with [1]. Index 1 replaces [1]
                    // with [2] and [3] with [4], and shows [5]. Index 2 hides [5] again.
                    if(_index == 0)
                    {
                        affectedObjs[0].SetActive(false); // s2_02_2 
                        affectedObjs[1].SetActive(true); // s2_02_3
                    }
                    else if(_index == 1)
                    {
                        affectedObjs[1].SetActive(false); // s2_02_3 
                        affectedObjs[2].SetActive(true); // s2_02_4
                        affectedObjs[3].SetActive(false); // btn1
                        affectedObjs[4].SetActive(true); // btn2
                        affectedObjs[5].SetActive(true);
                    }
                    else if(_index == 2)
                    {
                        affectedObjs[5].SetActive(false);
                    }
                }
                break;
            }    
            case (int)SCENE_ID.eSCENE_STAGE_10: // 완 
            {
                // Index 0 shows [0] and [1] together.
                if(name.Equals("TrickCoverPuzzle"))
                {
                    if(_index == 0) // 램프 기관총에 있는 것 보여주기 
                    {
                       affectedObjs[0].SetActive(true);
                       affectedObjs[1].SetActive(true); // 그림자
                    }
                }
                else if(name.Equals("Popup_Lazer")) // 라져 퍼즐 
                {
                    // Index 0 hides [0] and index 1 hides [1]; they can run in either order.
                    if(_index == 0) // 철판 제거 
                    {
                       affectedObjs[0].SetActive(false); // s2_12_plate
                    }
                    else if(_index == 1) // 그림자 제거 
                    {
                       affectedObjs[1].SetActive(false); // s2_12_board_shadow
                    }
                }
                else if(name.Equals("PopupGunCasePuzzle"))
                {
                    // Index 0 shows [0] and index 1 shows [1]; neither is hidden here.
                    if(_index == 0) // 총 없음 
                    {
                       affectedObjs[0].SetActive(true); // sjp_btn_Stage_2_12_1 
                    }
                    else if(_index == 1) // 황금빛 총 있는 상태 
                    {
                       affectedObjs[1].SetActive(true); 
                    }
                }
                else if(name.Equals("Popup_Desk")) // 총 가방 퍼즐 
                {
                    // Indices 0 and 2 both leave [0] on; indices 1 and 2 are opposites on [0] and
                    // [1]. Indices 3 to 5 show exactly one of [2], [3], [4] and hide the other
                    // two, and index 6 hides all three. Example: 4 then 6 leaves [2], [3] and [4]
                    // all off.
                    if(_index == 0) // 들어가기 선택지y/n 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // y
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2) // n
                    {
                       affectedObjs[0].SetActive(true);
                       affectedObjs[1].SetActive(false);
                    }
                    else if(_index == 3) // 분리 부품 뽑기 총알 개수, 폭탄 개수 표시 
                    {
                       affectedObjs[2].SetActive(true);
                       affectedObjs[3].SetActive(false);
                       affectedObjs[4].SetActive(false);
                    }
                    else if(_index == 4) // 완성 부품 뽑기 확인 
                    {
                       affectedObjs[2].SetActive(false);
                       affectedObjs[3].SetActive(true);
                       affectedObjs[4].SetActive(false);
                    }
                    else if(_index == 5) // 완성 퍼즐 뽑기 확인 
                    {
                       affectedObjs[2].SetActive(false);
                       affectedObjs[3].SetActive(false);
                       affectedObjs[4].SetActive(true);
                    }
                    else if(_index == 6) // 게임 종료  
                    {
                       affectedObjs[2].SetActive(false);
                       affectedObjs[3].SetActive(false);
                       affectedObjs[4].SetActive(false);
                    }
                }
                break;
            }                  
            case (int)SCENE_ID.eSCENE_STAGE_11: // 행운의 그릇 
            {
                // Index n from 0 to 4 hides affectedObjs[n]; any other index is ignored.
                if(name.Equals("Popup_Hey"))
                {
                    if(_index == 0)
                    {
                       affectedObjs[0].SetActive(false);
                    }
                    else if(_index == 1)
                    {
                       affectedObjs[1].SetActive(false);
                    }
                    else if(_index == 2)
                    {
                       affectedObjs[2].SetActive(false);
                    }
                    else if(_index == 3)
                    {
                       affectedObjs[3].SetActive(false);
                    }
                    else if(_index == 4)
                    {
                       affectedObjs[4].SetActive(false);
                    }
                }
                else if(name.Equals("Spine_Bowl_1"))
                {
                    // Spine_Bowl_1 and Spine_Bowl_2 change the SkeletonAnimation on this object
                    // itself, not on an affectedObjs entry, so the component must sit on this
                    // GameObject.
                    if(_index == 0) // 톱니  
                    {
                        GetComponent<SkeletonAnimation>().AnimationName = "ani_1_2";
                    }
                    else if(_index == 1) // 종 
                    {
                        GetComponent<SkeletonAnimation>().AnimationName = "ani_1_1";
                    }
                }
                else if(name.Equals("Spine_Bowl_2"))
                {
                    // Index 0 sets ani_2_2 and index 1 sets ani_2_1, so the two indices switch
                    // back and forth.
                    if(_index == 0) // 선택지 
                    {
                        GetComponent<SkeletonAnimation>().AnimationName = "ani_2_2";
                    }
                    else if(_index == 1) // 호의적일시 
                    {
                        GetComponent<SkeletonAnimation>().AnimationName = "ani_2_1";
                    }
                }

                else if(name.Equals("Popup_bowl"))
                {
                    // One slot is visible at a time as the index rises: 0 shows [0], 1 replaces it
                    // with [1], 2 replaces that with [2], and 3 replaces that with [3].
                    if(_index == 0) // 먹는 척 할시 속보이는 모습들 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 승리할시 들켜서 손 없는 모습 
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2) // 대사 마지막
                    {
                       affectedObjs[1].SetActive(false);
                       affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 3)
                    {
                       affectedObjs[2].SetActive(false);
                       affectedObjs[3].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_bowl_2_1"))
                {
                    // Index 0 shows [0] and index 1 hides it.
                    if(_index == 0)
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1)
                    {
                       affectedObjs[0].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Counter"))
                {
                    // Indices 0 and 1 show and hide [0]; indices 2 and 3 do the same for [1].
                    if(_index == 0)
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1)
                    {
                       affectedObjs[0].SetActive(false);
                    }
                    else if(_index == 2)
                    {
                       affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 3)
                    {
                       affectedObjs[1].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Clear"))
                {
                    // Index 0 hides [0] and index 1 hides [1]. Index 2 unlocks [2] and sends it a
                    // single Find.
                    if(_index == 0)
                    {
                       affectedObjs[0].SetActive(false);
                    }
                    else if(_index == 1)
                    {
                       affectedObjs[1].SetActive(false);
                    }
                    else if(_index == 2) // 만족시 추 증정 메달 모습 
                    {
                       affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[2].SendMessage("Find");
                    }
                }
                break;        
            }
            case (int)SCENE_ID.eSCENE_STAGE_12: // 양탄자지
            {
                // Index 0 hides [0] and shows [1], [2] and [3]. Indices 1 and 2 then hide [2] and
                // [3], so after all three steps only [1] of that set remains.
                if(name.Equals("Popup_Cabinat"))
                {
                    if(_index == 0) // ok 
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                       affectedObjs[2].SetActive(true);
                       affectedObjs[3].SetActive(true);
                    }
                    else if(_index == 1) // 완료시 없어질 것들 
                    {
                       affectedObjs[2].SetActive(false); // s3_2_stage_1_1
                    }
                    else if(_index == 2) // img_s3_2_stage_0
                    {
                       affectedObjs[3].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Terrace"))
                {
                    // Index 0 swaps [0] for [1], index 1 swaps [1] for [2], and index 2 adds [3]
                    // and [4] without hiding anything.
                    if(_index == 0) // 피리 몸에 대기 
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 1)
                    {
                       affectedObjs[1].SetActive(false);
                       affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 2) // img_s3_2_stage_0
                    {
                       affectedObjs[3].SetActive(true);
                       affectedObjs[4].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Mirror"))
                {
                    // Index 0 shows [0]; index 1 hides it and shows [1] and [2].
                    if(_index == 0) // s3_2_Stage_8_2
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // s3_2_Stage_8_2
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                       affectedObjs[2].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Ompicture"))
                {
                    // Only index 0 is handled: it swaps [0] for [1].
                    if(_index == 0) // sjp_btn_popup 이미지 1회성 
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Bucket"))
                {
                    // A chain over three slots: index 0 swaps [0] for [1], index 1 swaps [1] for
                    // [2], and index 2 hides [2].
                    if(_index == 0) // 양동이에 자기 그림자 비추기사고 그림자 소멸  
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 1) // 물만들고  
                    {
                       affectedObjs[1].SetActive(false);
                       affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 2) //  filled 물이 들어간  
                    {
                        affectedObjs[2].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Fish"))
                {
                    // Index 0 swaps [0] for [1], and index 1 swaps [1] for [2].
                    if(_index == 0) // 변신전 닥 
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 1) // 변신후 닥 
                    {
                       affectedObjs[1].SetActive(false);
                       affectedObjs[2].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Spike")) // 양탄자 
                {
                    // Shows [2]. The IsCanFind step for this name swaps [0] for [1] on its first
                    // call, so this object uses at least three slots.
                    if(_index == 0) // 양탄자 올라가기 
                    {
                       affectedObjs[2].SetActive(true); // s3_2_STAGE_5_7
                    }
                }
                break;
            }     
            case (int)SCENE_ID.eSCENE_STAGE_13: // 샤키라 
            {
                // Indices 0 to 2 show [0], [1] and [2]. Index 3 swaps [3] for [4], and index 4
                // hides [5], so the list needs six entries.
                if(name.Equals("Popup_Switchboard"))
                {
                    if(_index == 0) // 휘발유 선택  
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) //라이터 선택
                    {
                       affectedObjs[1].SetActive(true); // s4_MCS_7.png
                    }
                    else if(_index == 2) // 휘발유 선택 
                    {
                       affectedObjs[2].SetActive(true); // s4_MCS_5.png  
                    }
                    else if(_index == 3) // 도깨비불 완성 
                    {
                       affectedObjs[3].SetActive(false); // s4_MCS_01.png  
                       affectedObjs[4].SetActive(true); // s4_MCS_03_1.png
                    }
                    else if(_index == 4) // 2종 모습 
                    {
                       affectedObjs[5].SetActive(false); // popup_base  
                    }
                }
                else if(name.Equals("Popup_Handleboard"))
                {
                    // Uses slots 2 to 5 here, while IsCanFind uses [0] and [1] for the same name,
                    // so the list needs six entries. Index 1 also needs a SkeletonAnimation on
                    // [4].
                    if(_index == 0) // 박수 친 상태
                    {
                       affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 1) // 박수 후 채널 변경   
                    {
                       affectedObjs[3].SetActive(true);
                       affectedObjs[4].GetComponent<SkeletonAnimation>().AnimationName  = "ani_1_2";
                       affectedObjs[5].SetActive(true);
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_14:
            {
                // Shows [0]; other indices are ignored.
                if(name.Equals("Popup_Drawing")) // 가마우지 그림  
                {
                    if(_index == 0) 
                    {
                       affectedObjs[0].SetActive(true);  
                    }
                }
                else if(name.Equals("Popup_Lever_2"))
                {
                    // Index 0 shows [0]. Index 1 hides [0] and [2], shows [1] and [3], and sends
                    // Set_OpenCover by name to [4]. Index 2 hides [1].
                    if(_index == 0) // 여우왈 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 꿩 왈
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                       affectedObjs[2].SetActive(false);
                       affectedObjs[3].SetActive(true);
                       affectedObjs[4].SendMessage("Set_OpenCover"); // 레버 상자 버튼 지움
                    }
                    else if(_index == 2) // 까마귀 왈 
                    {
                       affectedObjs[1].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Glass"))
                {
                    // Index 0 shows [2]. Index 1 hides [1] and [2] and shows [3].
                    if(_index == 0) // 주걱 선택지, 
                    {
                       affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 1) // 완료 
                    {
                       affectedObjs[1].SetActive(false);
                       affectedObjs[2].SetActive(false);
                       affectedObjs[3].SetActive(true);
                    }
                    else if(_index == 2) // 송곳 1 문열림 
                    {
                        // Indices 2 to 5 alternate the two levers. Indices 2 and 4 close [6] and
                        // open [7]; indices 3 and 5 open [6] and close [7]; each plays the same
                        // sound. Indices 2 and 3 also hide and show [4], and indices 4 and 5 do
                        // the same for [5].
                        affectedObjs[4].SetActive(false); // 선택지 off
                        affectedObjs[6].SendMessage("Set_Lever_Close"); // 레버 off
                        affectedObjs[7].SendMessage("Set_Lever_Open"); // 레버 on
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);

                    }
                    else if(_index == 3) // 송곳 2 문열림 
                    {
                        affectedObjs[4].SetActive(true);
                        affectedObjs[6].SendMessage("Set_Lever_Open"); // 레버 on
                        affectedObjs[7].SendMessage("Set_Lever_Close"); // 레버 off
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    }
                    else if(_index == 4) // 송곳 3 문열림 
                    {
                        affectedObjs[5].SetActive(false);
                        affectedObjs[6].SendMessage("Set_Lever_Close"); // 레버 off
                        affectedObjs[7].SendMessage("Set_Lever_Open"); // 레버 on
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    }
                    else if(_index == 5) // 송곳 4 문열림 
                    {
                        affectedObjs[5].SetActive(true);
                        affectedObjs[6].SendMessage("Set_Lever_Open"); // 레버 on
                        affectedObjs[7].SendMessage("Set_Lever_Close"); // 레버 off
                        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
                    }
                }
                else if(name.Equals("Popup_Slab"))
                {
                    // Indices 0 to 2 show [0] to [2]. Index 3 shows four slots at once, index 4
                    // swaps [7] for [8], and index 5 hides [9], so the list needs ten entries.
                    if(_index == 0) // 버섯계단얻기 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 수식힌트 얻기 
                    {
                       affectedObjs[1].SetActive(true); 
                    }
                    else if(_index == 2) // 다시 찾아얻기 
                    {
                       affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 3) // 파편 완성하기 
                    {
                       affectedObjs[3].SetActive(true);
                       affectedObjs[4].SetActive(true);
                       affectedObjs[5].SetActive(true);
                       affectedObjs[6].SetActive(true);
                    }
                    else if(_index == 4) // 파편 완성하기 
                    {
                       affectedObjs[7].SetActive(false);
                       affectedObjs[8].SetActive(true);
                    }
                    else if(_index == 5) // 파편 완성하기 
                    {
                       affectedObjs[9].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Pillar"))
                {
                    // Indices 0 and 1 show [0] and [1]. Index 2 hides [2] and shows [3] and [4].
                    if(_index == 0) // 보상 획득 그릇 받기
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 관련 대사들 출력 such as 감옥열쇠 
                    {
                       affectedObjs[1].SetActive(true); 
                    }
                    else if(_index == 2) // s4_12_2대사 후 끝 팝업 없애기, 버섯계단 생기기, 힌트 얻기 가능 예 
                    {
                       affectedObjs[2].SetActive(false); 
                       affectedObjs[3].SetActive(true);
                       affectedObjs[4].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Pyramid")) // 사진이 보이고 수식 
                {
                    // Swaps [0] for [1] in one step.
                    if(_index == 0) // 간곳 시간 사라지기 즉 사진 없어진 곳 시간 보이기 
                    {  
                       affectedObjs[0].SetActive(false); 
                       affectedObjs[1].SetActive(true);   
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_15:
            {
                // This stage 15 layout differs from Popup_Lever in stages 16 and 18. Index 0 shows
                // [0], and index 1 swaps [1] for [2].
                if(name.Equals("Popup_Lever"))
                {
                    if(_index == 0) // 레버에 재선택, 
                    {  
                       affectedObjs[0].SetActive(true); 
                    }
                    else if(_index == 1) // 레버 off 
                    {  
                       affectedObjs[1].SetActive(false);
                       affectedObjs[2].SetActive(true); // 배전기 on 
                    }
                }
                else if(name.Equals("Popup_Power_Box"))
                {
                    // Index 0 sets four slots at once. Indices 1 to 4 then toggle [2] and [3] one
                    // at a time, and index 5 swaps [4] for [5].
                    if(_index == 0) // 배전기 on, 
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(true);
                       affectedObjs[2].SetActive(false);
                       affectedObjs[3].SetActive(true); // 배전기 on 
                    
                    }
                    else if(_index == 1) // 배전기 on
                    {
                       affectedObjs[2].SetActive(true); // 체인 생김 
                    }
                    else if(_index == 2) // 배전기 off 체인 f 
                    {
                       affectedObjs[2].SetActive(false); // 체인 사라짐 
                    }
                    else if(_index == 3) // 배전기 on 체인 t
                    {
                       affectedObjs[3].SetActive(true); 
                    }
                    else if(_index == 4) // 배전기 off 체인 t
                    {
                       affectedObjs[3].SetActive(false); 
                    }
                    else if(_index == 5) // 배전기 사라짐, 배전기 on에 둔 후 체인이 이미 나온 상태에 클릭했을때 게임 종료 시키기 
                    {
                       affectedObjs[4].SetActive(false); 
                       affectedObjs[5].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Input"))
                {
                    // Index 0 shows [0]. Index 1 unlocks [1] and sends it two Find calls.
                    if(_index == 0) // 이상한 단어 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 열쇠 
                    {
                       affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[1].SendMessage("Find");
                       affectedObjs[1].SendMessage("Find");
                    }   
                }
                else if(name.Equals("Popup_Slab"))
                {
                    // Shows [0]; this stage 15 Popup_Slab is separate from the stage 14 one with
                    // ten slots.
                    if(_index == 0) // 찢어진 종이 
                    {
                       affectedObjs[0].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Machine")) // 왼쪽 기계 
                {
                    if(_index == 0) // 힌팅 대사 
                    {
                        // Index 0 branches on [1]. While [1] is inactive only [2] is shown; once
                        // it is active, index 0 hides [1] and shows [3]. In Find, the same name
                        // calls Set_Gimic(0) only while [0] is active.
                        if(false == affectedObjs[1].activeSelf)
                        {
                            affectedObjs[2].SetActive(true);
                        }
                        else // livingon이 들어갔을때 대사 
                        {
                            affectedObjs[1].SetActive(false); // 기기 on이 끝나면 enabled false
                            affectedObjs[3].SetActive(true); // 기기 켜진 상태 
                        }
                    }
                }
                else if(name.Equals("Popup_Brazier"))
                {
                    // Index 0 swaps [0] for [1].
                    if(_index == 0) // 거위간 장작 비추기 
                    {
                        affectedObjs[0].SetActive(false); // 장작 
                        affectedObjs[1].SetActive(true); // 거위간 
                    }
                    else if(_index == 1) // 거위간 받기 
                    {
                       affectedObjs[2].SetActive(true);
                       // Index 1 always shows [2]. If [4] is inactive it also shows [3]; otherwise
                       // it swaps [4] for [5] and leaves [3] as it was.
                       if(false == affectedObjs[4].activeSelf)
                       {
                          affectedObjs[3].SetActive(true);  
                       }
                       else
                       {
                          affectedObjs[4].SetActive(false); 
                          affectedObjs[5].SetActive(true); 
                       }   
                    }
                }
                else if(name.Equals("Popup_Liquid"))
                {
                    // Hides [2], which changes what Find passes to Set_Gimic on the next open. For
                    // example, with [0] and [1] inactive the value becomes -1 instead of 2.
                    if(_index == 0)
                    {
                        affectedObjs[2].SetActive(false); // liquid 
                    }
                }
                else if(name.Equals("Popup_Secrect")) // 숨겨진 리듬 퍼즐 
                {
                    // Shows [0], then unlocks [1] and sends it two Find calls.
                    if(_index == 0) // 퍼즐 입력 
                    {  
                       affectedObjs[0].SetActive(true);
                       affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[1].SendMessage("Find");
                       affectedObjs[1].SendMessage("Find");   
                    }
                }
                else if(name.Equals("Popup_Battery")) // 퍼즐에서 알갱이 양보 
                {
                    // Index 0 shows [0], index 1 swaps it for [1], and index 2 hides both.
                    if(_index == 0) // 충전기  
                    {
                       affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 1, 2대사 양보 
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2) // 내려감  
                    {
                       affectedObjs[0].SetActive(false);
                       affectedObjs[1].SetActive(false);
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_16: // 욕실 
            {
                // Shows [0]; no other index is handled.
                if(name.Equals("Popup_Desk"))
                {
                    if(_index == 0) // 우산
                    {
                       affectedObjs[0].SetActive(true);
                    }  
                    
                }
                else if(name.Equals("Popup_Box"))
                {
                    // Index 0 swaps [0] for [1], and index 1 hides [2].
                    if(_index == 0) // open 실패시 
                    {
                       affectedObjs[0].SetActive(false); // 전구
                       affectedObjs[1].SetActive(true); // 상자 열림 
                    }  
                    else if(_index == 1) // 완료했을시 
                    {
                       affectedObjs[2].SetActive(false); // 상자  생김 
                    }  
                }
                else if(name.Equals("Popup_Lever"))
                {
                    // Unlocks [1] and sends it two Find calls. In Find, the same name calls
                    // Set_Gimic(0) while [0] is active.
                    if(_index == 0) // done swich down
                    {
                       affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock"); // lever on
                       affectedObjs[1].SendMessage("Find");
                       affectedObjs[1].SendMessage("Find");
                    }  
                }
                else if(name.Equals("Popup_drawer_1")) // 다리미 
                {
                    // Index 0 swaps [0] for [1]. Index 1 hides [2] and shows [3], and index 2
                    // hides [3] again.
                    if(_index == 0) // 선택지 보기 
                    {
                        affectedObjs[0].SetActive(false); // 다리미에 옷걸이 넣음 
                        affectedObjs[1].SetActive(true); 
                    }
                    else if(_index == 1) // 충분히 식으면 가위 씬 이동 
                    {
                       affectedObjs[2].SetActive(false); 
                       affectedObjs[3].SetActive(true); // 가위 
                    }
                    else if(_index == 2) // 안식으면 초기화 
                    {
                       affectedObjs[3].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Switchboard")) // 엘버데이터 받아오기  
                {
                    // For indices 0 to 3, index n hides affectedObjs[n]. Index 4 shows [4]. Index
                    // 5 hides [5], shows [6], and also needs SkeletonAnimation components on [7]
                    // and [8].
                    if(_index == 0) // 드릴질 
                    {
                        affectedObjs[0].SetActive(false); // 드릴질 도깨비불 왼쪽 뛰어올라감 
                    }
                    else if(_index == 1) // 도깨비 불 이동 
                    {
                       affectedObjs[1].SetActive(false);
                    }
                    else if(_index == 2) // 검정재 끌어당기기 선택지  
                    {
                       affectedObjs[2].SetActive(false);
                    }
                    else if(_index == 3) // 검정재 끌어당기기 완료시  
                    {
                       affectedObjs[3].SetActive(false);
                    }
                    else if(_index == 4) // s14_2_lamp_2 켜기 
                    {
                       affectedObjs[4].SetActive(true); // s14_2_lamp_2 
                    }
                    else if(_index == 5) // s14_2_lamp_2 w중에 도깨비불 끄기 
                    {
                       affectedObjs[5].SetActive(false);
                       affectedObjs[6].SetActive(true);
                       affectedObjs[7].GetComponent<SkeletonAnimation>().AnimationName = "ani_2_2";
                       affectedObjs[8].GetComponent<SkeletonAnimation>().AnimationName = "ani_1_2";
                    }
                }
                else if(name.Equals("Popup_Com")) // 자동 탈출
                {
                    // Index 0 shows [0]. Index 1 changes five slots at once.
                    if(_index == 0) // 콤퓨타 서술문  
                    {
                        affectedObjs[0].SetActive(true); 
                    }
                    else if(_index == 1) // 재접근하기 
                    {
                       // Sets [2]'s animation to ani_1_3, then moves the enabled Collider2D from
                       // [2] to [3] while both GameObjects stay active. Of the two, only [3] still
                       // takes part in 2D physics queries.
                       affectedObjs[0].SetActive(false); 
                       affectedObjs[1].SetActive(true); 
                       affectedObjs[2].GetComponent<SkeletonAnimation>().AnimationName = "ani_1_3";
                       affectedObjs[2].GetComponent<Collider2D>().enabled = false; // drawler 플레이션 off 
                       affectedObjs[3].GetComponent<Collider2D>().enabled = true; // plughole 플레이션 on
                       affectedObjs[4].SetActive(true); // 탈출유도 
                    }
                }
                else if(name.Equals("Popup_Trap")) // s12_장미꽃 on 
                {
                    // Shows [0] only.
                    if(_index == 0) // s12_장미꽃 on 
                    {
                        affectedObjs[0].SetActive(true); 
                    }
                }
                break;                   
            }
            case (int)SCENE_ID.eSCENE_STAGE_17: // 주방 
            {
                // Index 0 shows [0] and index 1 hides it. Index 2 swaps [0] for [1], and index 3
                // hides [1].
                if(name.Equals("Popup_Toster"))
                {
                    if(_index == 0) // 파편 나옴 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 파편 없음, 부저 울림 
                    {
                       affectedObjs[0].SetActive(false); 
                    }
                    else if(_index == 2) // 썩어문양 보여주기 
                    {
                       affectedObjs[0].SetActive(false); 
                       affectedObjs[1].SetActive(true); 
                    }
                    else if(_index == 3) // 썩어문양 가림 
                    {
                       affectedObjs[1].SetActive(false); 
                    }
                }
                else if(name.Equals("Popup_Table"))
                {
                    // Index 0 shows [0]. Index 1 swaps [0] for [1], shows [2], then unlocks [3]
                    // and sends it two Find calls.
                    if(_index == 0) // 맷독 선택지 
                    {
                        affectedObjs[0].SetActive(true); 
                    }
                    else if(_index == 1) // 마녀 의상 조각 획득 
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true); 
                        affectedObjs[2].SetActive(true); 
                        affectedObjs[3].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[3].SendMessage("Find");
                        affectedObjs[3].SendMessage("Find");
                    }
                }
                else if(name.Equals("Popup_Soot")) // 굴뚝 그을음 
                {
                    // Shows [0] only.
                    if(_index == 0) // 그을음 퍼즐 보여주기 
                    {
                        affectedObjs[0].SetActive(true); 
                    }
                }
                else if(name.Equals("Popup_Box_2")) // 벽난로 
                {
                    // Swaps [0] for [1].
                    if(_index == 0) // 동화책 보여주기 
                    {
                        affectedObjs[0].SetActive(false); 
                        affectedObjs[1].SetActive(true); 
                    }
                }
                else if(name.Equals("Popup_Cupboard")) // 찬장ㅇ
                {
                    // Swaps [0] for [1].
                    if(_index == 0) // 잼 올려두기
                    {
                        affectedObjs[0].SetActive(false); 
                        affectedObjs[1].SetActive(true); 
                    }
                }

                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_18: // 기사의방 
            {
                // Index 0 swaps [0] for [1].
                if(name.Equals("Popup_Knightdoor"))
                {
                    if(_index == 0) // 무거운 책상 이동
                    {
                        affectedObjs[0].SetActive(false); 
                        affectedObjs[1].SetActive(true); 
                    }
                    else if(_index == 1) // 금고 발견 
                    {
                       // Turns [4]'s Collider2D on before unlocking it and sending one Find, and
                       // turns [5]'s collider off afterwards.
                       affectedObjs[2].SetActive(false); 
                       affectedObjs[3].SetActive(true);
                       affectedObjs[4].GetComponent<Collider2D>().enabled = true; 
                       affectedObjs[4].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[4].SendMessage("Find");
                       affectedObjs[5].GetComponent<Collider2D>().enabled = false; 
                    }
                }
                else if(name.Equals("Popup_Gacha"))
                {
                    // Index 0 shows [0], and index 1 swaps [1] for [2]. Indices 2 to 4 set [3],
                    // [4], [5] to three patterns: 2 gives off, on, off; 3 gives on, off, off; 4
                    // gives off, on, on.
                    if(_index == 0) // 선택지 
                    {
                        affectedObjs[0].SetActive(true); 
                    }
                    else if( _index == 1 ) // 자물쇠   
                    {
                        affectedObjs[1].SetActive(false); // 선택지 없어짐 
                        affectedObjs[2].SetActive(true); // 가챠 있는 것  
                    }
                    else if( _index == 2 ) // 물풍선 성공  
                    {
                        affectedObjs[3].SetActive(false); // 웨이브 제거 
                        affectedObjs[4].SetActive(true);
                        affectedObjs[5].SetActive(false);
                    }
                    else if(_index == 3) // 물풍선 실패시  
                    {
                        affectedObjs[3].SetActive(true);
                        affectedObjs[4].SetActive(false);
                        affectedObjs[5].SetActive(false);
                    }
                    else if(_index == 4) // 폭탄 물풍선 성공시, 폭팔 효과 
                    {
                        affectedObjs[3].SetActive(false);
                        affectedObjs[4].SetActive(true);
                        affectedObjs[5].SetActive(true);
                    }
                }
                else if(name.Equals("Popup_Crocodile_door")) // 욕실 문, 
                {
                    // Index 0 shows [0]. Index 1 hides [0] and [2] and shows [1], [3] and [4].
                    if(_index == 0) // 선택지  
                    {
                        affectedObjs[0].SetActive(true); 
                    }
                    else if(_index == 1) // open  
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        affectedObjs[2].SetActive(false);
                        affectedObjs[3].SetActive(true); 
                        affectedObjs[4].SetActive(true);  
                    }
                }
                else if(name.Equals("Popup_Crocodile")) // 수족관 
                {
                    // Index 0 shows [0] and hides [1]; index 1 hides [0] again.
                    if(_index == 0) // s20_5_fish_door_1 대사  
                    {
                        affectedObjs[0].SetActive(true); 
                        affectedObjs[1].SetActive(false);
                    }
                    else if(_index == 1) // 이리오너라 대사 
                    {
                        affectedObjs[0].SetActive(false);
                    }
                 }
                else if(name.Equals("Popup_Crown")) // 여왕상  
                {
                    // Shows [0] and [2] and hides [1] in one step.
                    if(_index == 0) // 여왕에게 열쇠 공급 
                    {
                        affectedObjs[0].SetActive(true); // 파편 
                        affectedObjs[1].SetActive(false); // 왕관 
                        affectedObjs[2].SetActive(true); // 왕관이 비어있는 모습 
                    }
                }
                else if(name.Equals("Popup_Bear_Door")) // 곰인형 
                {
                    // Hides [0] and [2] and shows [1] and [3] in one step.
                    if(_index == 0) // 가방 획득 
                    {
                        affectedObjs[0].SetActive(false); 
                        affectedObjs[1].SetActive(true); // 가방있는곰 
                        affectedObjs[2].SetActive(false); 
                        affectedObjs[3].SetActive(true); // 가방있는곰 클릭 불가 
                    }
                }
                else if(name.Equals("Popup_Lever")) // 레버와 바위  
                {
                    // Index 0 hides [0], index 1 shows [1], and index 2 replaces [1] and [3] with
                    // [2] and [4].
                    if(_index == 0) // 문나옴 
                    {
                        affectedObjs[0].SetActive(false); 
                    }
                    else if(_index == 1) // 바위 유도 
                    {
                        affectedObjs[1].SetActive(true); 
                    }
                    else if(_index == 2) // 바위 사라짐 
                    {
                        affectedObjs[1].SetActive(false); 
                        affectedObjs[2].SetActive(true);
                        affectedObjs[3].SetActive(false);
                        // [4] is activated before it receives Find, and [5]'s collider is turned
                        // off last. Unlike the other chains in this method, this one sends Find
                        // without Set_IsPuzzle_UnLock.
                        affectedObjs[4].SetActive(true); // 송곳 문신 정답  
                        affectedObjs[4].SendMessage("Find"); // 문신에 등록이미지 표시 구현
                        affectedObjs[5].GetComponent<Collider2D>().enabled = false;
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_19: // 지하실 출발점 
            {
                // Index 0 shows [1]; index 1 hides both [0] and [1].
                if( name.Equals( "Popup_Keybox" ) ) // 키박스 
                {
                    if( _index == 0 ) // 아이템을 얻으면 기차가 나온 것 보여주기 
                    {  
                        affectedObjs[1].SetActive( true );
                    }
                    else if( _index == 1 ) // 모두 끝나면 
                    {  
                        affectedObjs[0].SetActive( false );
                        affectedObjs[1].SetActive( false );
                    }
                }
                else if( name.Equals( "Popup_Switchboard" ) ) // 스위치판넬
                {
                    // Index 0 swaps [0] for [1]. Index 1 swaps [2] for [3] and then depends on
                    // [9].
                    if( _index == 0 ) // 교환 
                    {  
                        affectedObjs[0].SetActive( false );
                        affectedObjs[1].SetActive( true );
                    }
                    else if( _index == 1 ) // 강제교환완료
                    {  
                        affectedObjs[2].SetActive( false );
                        affectedObjs[3].SetActive( true );

                        // These run only while [9] is inactive: [4] is swapped for [5], and [6] is
                        // swapped for [7] only if [6] is on. [8] is shown either way. Example: [9]
                        // off and [6] off turns on [5] and [8] and leaves [6] and [7] unchanged.
                        if( false == affectedObjs[9].activeSelf )
                        {
                            affectedObjs[4].SetActive( false );
                            affectedObjs[5].SetActive( true );

                            if( affectedObjs[6].activeSelf )
                            {
                                affectedObjs[6].SetActive( false );
                                affectedObjs[7].SetActive( true );
                            }
                            
                        }
                        affectedObjs[8].SetActive( true ); // 힌트솜씨 
                    }                  
                }
                else if( name.Equals( "Popup_Xrayboard" ) ) // 엘스 x-ray 판넬
                {
                    // Indices 0 and 1 are opposites. Index 0 shows [0] and [5], hides [1], and
                    // moves an active [3] over to [2]. Index 1 reverses each change and moves an
                    // active [2] back to [3]. Indices 2 and 3 switch between [2] and [3]
                    // unconditionally.
                    if( _index == 0 ) // 부분으로 악당 추격, 힌트 매우 약함
                    {  
                        affectedObjs[0].SetActive( true ); // 보여주기 
                        affectedObjs[1].SetActive( false );
                        affectedObjs[5].SetActive( true );
                        
                        if( affectedObjs[3].activeSelf )
                        {
                            affectedObjs[2].SetActive( true ); // 힌트 Item2
                            affectedObjs[3].SetActive( false );
                        }
                    }
                    else if( _index == 1 ) // 레버 당김 
                    {  
                        affectedObjs[0].SetActive( false );
                        affectedObjs[1].SetActive( true );
                        affectedObjs[5].SetActive( false );
                        
                        if( affectedObjs[2].activeSelf )
                        {
                            affectedObjs[2].SetActive( false );
                            affectedObjs[3].SetActive( true ); // 힌트 
                        }
                    }
                    else if( _index == 2 ) // 힌트 입수 up scale 
                    {   
                        affectedObjs[2].SetActive( true );
                        affectedObjs[3].SetActive( false );
                    }
                    else if( _index == 3 ) // 힌트 입수 down scale
                    {   
                        affectedObjs[2].SetActive( false );
                        affectedObjs[3].SetActive( true );
                    }
                    
                    // This is a separate if, but _index can match only one value, so indices 4 and
                    // 5 never combine with 0 to 3. They only show or hide [5].
                    if( _index == 4 ) // 레버 당김 on 팝업  
                    {   
                        affectedObjs[5].SetActive( true );
                    }
                    else if( _index == 5 ) // 레버 당김 off 팝업
                    {   
                        affectedObjs[5].SetActive( false );
                    }
                }
                else  if( name.Equals( "Popup_Generator" ) ) // 발전기 
                {
                    // Shows [0] and [2] but not [1], which Find checks for this name.
                    if( _index == 0 ) // 전원 on 
                    {  
                        affectedObjs[0].SetActive( true ); // 보여주기 
                        affectedObjs[2].SetActive( true );
                    }
                }
                else if( name.Equals( "Popup_Door_lock" ) ) // 발전기 
                {
                    // Unlocks [1] and sends it two Find calls. In Find, the same name calls
                    // Set_Gimic(0) while [0] is active.
                    if( _index == 0 ) // 게임 클리어 
                    {   
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find");
                        affectedObjs[1].SendMessage("Find");
                    }
                }
                else if( name.Equals( "Popup_ClearDoorLock" ) )
                {
                    // Index 0 shows [2]. Index 1 shows [3] and swaps [0] for [1]. Index 2 unlocks
                    // [4] and sends it two Find calls.
                    if( _index == 0 )
                    {
                        affectedObjs[2].SetActive( true );
                    }
                    else if( _index == 1 )
                    {
                        affectedObjs[3].SetActive( true );
                        affectedObjs[0].SetActive( false );
                        affectedObjs[1].SetActive( true );
                    }
                    else if( _index == 2 )
                    {
                        affectedObjs[4].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[4].SendMessage("Find");
                        affectedObjs[4].SendMessage("Find");
                    }
                }
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_20: // s24지하실 도착점 
            {
                // Index 0 hides [0]. Index 1 swaps [1] for [2]. Index 2 hides [1] and [2] and
                // shows [3], and index 3 hides [3].
                if( name.Equals( "Popup_Desk" ) ) // 금고 
                {
                    if( _index == 0 ) // 스위치 비밀번호 실패
                    {  
                        affectedObjs[0].SetActive( false );
                    }
                    else if( _index == 1 ) // 문열어주기     
                    {   
                        affectedObjs[1].SetActive( false );
                        affectedObjs[2].SetActive( true );
                    }
                    else if( _index == 2 ) // 이미 문열은 상태, yn 선택지 끄기   
                    {   
                        affectedObjs[1].SetActive( false );
                        affectedObjs[2].SetActive( false );
                        affectedObjs[3].SetActive( true );
                    }
                    else if( _index == 3 ) // 전체꺼짐  
                    {   
                        affectedObjs[3].SetActive( false );
                    }
                }
                else if(name.Equals("Popup_Teddybear")) // 곰인형  
                {
                    // Index 0 shows [0], and index 1 swaps it for [1].
                    if(_index == 0) // 아이템 획득 곰인형 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 곰인형 집기 
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(true);
                        
                    }
                }
                else if(name.Equals("Popup_Machine")) // 방전된 기계 
                {
                    // Shares slots [0] and [1] with the Popup_Machine gate in IsCanFind. Indices 0
                    // and 1 turn them on, and index 2 turns both off and shows [2]. After index 2,
                    // [1] is inactive again, so the gate's swap branch runs on the next call as
                    // long as m_isLock is false.
                    if(_index == 0) // w2씬 이야기 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // w2씬 이야기 
                    {
                        affectedObjs[1].SetActive(true);
                    }
                    else if(_index == 2) // 기계 꺼짐 
                    {
                        affectedObjs[0].SetActive(false);
                        affectedObjs[1].SetActive(false);
                        affectedObjs[2].SetActive(true);
                    }
                    else if(_index == 3) // 게임 클리어
                    {
                        affectedObjs[2].SetActive(false);
                    }
                }
                else if(name.Equals("Popup_Door_lock"))
                {
                    // Index 0 shows [0]. Index 1 unlocks [1] and sends it a single Find.
                    if(_index == 0) // 강제 개방 
                    {
                        affectedObjs[0].SetActive(true);
                    }
                    else if(_index == 1) // 탈출성공 
                    {
                        affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock");
                        affectedObjs[1].SendMessage("Find");
                    }
                }
                else if(name.Equals("Popup_Desk_Paper")) // 치원 치썽 전신 명구  
                {
                    // Swaps [0] for [1].
                    if(_index == 0) // 인간 두명은 고양이 닮음 
                    {
                        affectedObjs[0].SetActive(false); 
                        affectedObjs[1].SetActive(true); 
                    }
                }
                else if(name.Equals("Popup_Typewriter")) // 타자기  
                {
                    // Index 0 swaps [0] for [1], index 1 shows [2], and index 2 swaps [2] for [3].
                    if(_index == 0) // 획득
                    {
                        affectedObjs[0].SetActive(false); 
                        affectedObjs[1].SetActive(true); 
                    }
                    else if(_index == 1)
                    {
                        affectedObjs[2].SetActive( true ); 
                    }
                    else if(_index == 2) // 문열어주기 게임 클리어
                    {
                       affectedObjs[2].SetActive(false); 
                       affectedObjs[3].SetActive(true); 
                    }
                }
                else if(name.Equals("Popup_Audio")) // 수지원음
                {
                    // Hides [0] and [2] and shows [1] and [3] in one step.
                    if(_index == 0) // 안습 
                    {
                        affectedObjs[0].SetActive(false); 
                        affectedObjs[1].SetActive(true); 
                        affectedObjs[2].SetActive(false); 
                        affectedObjs[3].SetActive(true); 
                    }
                }
                else if(name.Equals("Popup_Bookshelf")) // 선반  
                {
                    // Unlocks [2] and sends it two Find calls. The gate for this name in IsCanFind
                    // depends on [1], which this branch leaves unchanged.
                    if(_index == 0) // 이탈 
                    {
                       affectedObjs[2].SendMessage("Set_IsPuzzle_UnLock");
                       affectedObjs[2].SendMessage("Find");
                       affectedObjs[2].SendMessage("Find");
                    }
                }
                else if(name.Equals("Popup_Box")) 
                {
                    // Index 0 shows [2]. Index 1 hides [1] and shows [3].
                    if(_index == 0) // 박스 발견 
                    {
                        affectedObjs[2].SetActive(true); 
                    }
                    else if(_index == 1) // 문 화살 
                    {
                        affectedObjs[1].SetActive(false); 
                        affectedObjs[3].SetActive(true); 
                    }
                }
                else if(name.Equals("Popup_ClearDoor_lock")) 
                {
                    // Index 0 shows [0]. Index 1 unlocks [1] and sends it a single Find.
                    if(_index == 0) // 게임 클리어 
                    {
                        affectedObjs[0].SetActive(true); 
                    }
                    else if(_index == 1) // 타이틀 
                    {
                       affectedObjs[1].SendMessage("Set_IsPuzzle_UnLock"); // 타이틀 귀환 
                       affectedObjs[1].SendMessage("Find");
                    }
                }
                break;
            }
            // Stages without a case ignore every index.
            default :
            break;
        }
    }

    /// <summary>
    /// Registered with Set_Func alongside Success. It only writes the index to the Unity console
    /// and changes no state.
    /// </summary>
    void Fail(int _index)
    {
        Debug.Log("Fail : "+_index);
    }

    #region SetGimic
    /// <summary>
    /// Parameterless, so Invoke can call it by name. What it does depends on the current stage, on
    /// this object's name and, for Wall, on the current Spine animation of affectedObjs[0].
    /// </summary>
    public void Set_Gimic()
    {
        switch(InGameManager.CurStage)
        {
            case (int)SCENE_ID.eSCENE_STAGE_3:
            {
                // For the rail objects it forwards Set_Gimic(0) to the popup and changes no
                // animation or flag.
                if(name.Equals("Spine_Rail") || name.Equals("Spine_Rail_2"))
                    m_UI_Popup_Base.Set_Gimic(0);
                break;
            }
            case (int)SCENE_ID.eSCENE_STAGE_5:
            {
                // 2층
             
                if(name.Equals("Wall"))
                {
                    // Each run moves the Wall animation one step. ani_2_2 becomes ani_2_3, with
                    // the shared flag raised and a re-run in one second. ani_2_3 becomes ani_2_4,
                    // with the flag cleared. With any other animation nothing happens and the flag
                    // keeps its value.
                    if( true == affectedObjs[0].GetComponent<SkeletonAnimation>().AnimationName.Equals( "ani_2_2" ) )
                    {
                        m_UI_Popup_Base.Set_Gimic(0);

                        affectedObjs[0].GetComponent<SkeletonAnimation>().AnimationName = "ani_2_3";
                        // While this is true, Find in this class returns at once, so no popup
                        // opens between the two steps. Only the ani_2_3 branch below clears it.
                        COMMON.Common.Shared.m_isPopupAni = true;

                        // Schedules this same method again. On that run the animation reads
                        // ani_2_3 unless something changed it in between.
                        Invoke("Set_Gimic",1f);
                    }
                    else if( true == affectedObjs[0].GetComponent<SkeletonAnimation>().AnimationName.Equals( "ani_2_3" ) )
                    {
                        // The popup receives Set_Gimic(0) on both steps, so across the sequence it
                        // gets that call twice.
                        m_UI_Popup_Base.Set_Gimic(0);

                        affectedObjs[0].GetComponent<SkeletonAnimation>().AnimationName = "ani_2_4";
                        // Clearing here ends the block started in the ani_2_2 branch; Find stays
                        // blocked until this line runs.
                        COMMON.Common.Shared.m_isPopupAni = false;

                    }
                }
                
                break;
            }
        }
    }
    #endregion
}
