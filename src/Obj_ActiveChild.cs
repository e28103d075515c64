/*
 * Runs the tap-to-find step for scene objects whose behaviour is chosen by the current stage
 * number and the exact GameObject name. IsCanFind decides whether a tap goes ahead, mostly by
 * checking which inventory item is in use. Some objects keep open or lock state across taps, so
 * the first tap with the right item only unlocks and a later tap goes ahead. Find calls IsCanFind,
 * flips the sprite, runs that object's stage effects (sounds, hint clears, colliders on
 * affectedObjs, using up the item), then sets the first child's active state, calls the base Find
 * and turns off its own collider.
 */
using UnityEngine;

public class Obj_ActiveChild : Obj_ExistHidedItem 
{

	[Header("Active Child")]
	[SerializeField] bool b_activeChild;
	int m_tissueCount;
	/// <summary>
	/// Used by the two-tap objects (machinepress_2, puzzle_frame_1 and the stage 8 safes). The
	/// first tap with the right item sets it, and every later tap on this instance then passes.
	/// Nothing shown here resets it.
	/// </summary>
	bool m_isOpen;
	/// <summary>
	/// Starts locked. While it is true, the stage 17 and 18 lock objects always fail IsCanFind,
	/// even on the tap that unlocks them. After it is cleared they fall through to the final return
	/// true.
	/// </summary>
	bool m_isLock = true;

	/// <summary>
	/// Called only through Invoke("ShowObjectDelay", 3.0f) in stage 1 "Sand". Invoke looks the
	/// method up by its string name, so renaming it stops the delayed reveal of affectedObjs[0].
	/// </summary>
	void ShowObjectDelay()
	{
		affectedObjs[0].SetActive(true);
	}

	/// <summary>
	/// Returns true for any stage or name not listed, so renaming a GameObject or adding a new
	/// stage quietly makes it findable with no item. It is not a pure check: the two-tap and lock
	/// branches play sounds, change fields and remove items, so each call can move an object's
	/// state forward.
	/// </summary>
	protected override bool IsCanFind()
	{
		// While a popup animation runs, every find is refused before any item or name is checked.
		if( COMMON.Common.Shared.m_isPopupAni )
			return false;

		switch( InGameManager.CurStage )
		{
			case 1:
			{
				// string.Equals compares by exact ordinal match, so names must match the scene
				// objects character for character, case included.
				if( this.name.Equals("Door_Room1") )
				{
					return Inventory.Shared.IsUsingItem( "s1_key1" );
				}
				else if( this.name.Equals("Sand") )
				{
					return Inventory.Shared.IsUsingItem( "s1_sprinkling_2" );
				}
				else if( this.name.Equals("faucet_p_key2_1") )
				{
					return Inventory.Shared.IsUsingItem( "s1_spanner_2" );
				}
				else if( this.name.Equals("frame_p_bg2") )
				{
					return Inventory.Shared.IsUsingItem( "s1_razor" );
				}
			}
			// Names in stage 1 that are not listed fall through to the final return true.
			break;

			case 2:
			{
				if( this.name.Equals("monitor_1") )
				{
					return Inventory.Shared.IsUsingItem( "s2_phone_2" );
				}
				else if( this.name.Equals("steelplate_1") )
				{
					return Inventory.Shared.IsUsingItem( "s2_pincers" );
				}
				else if( this.name.Equals("machinepress_2") )
				{
					// First tap with s2_boskey_1 sets m_isOpen, plays a sound, clears the touch
					// sprite, removes the item and still returns false. The next tap returns true
					// whatever item is held. Example: tap 1 with the key gives false and the key
					// is gone; tap 2 gives true and Find goes ahead.
					if( !m_isOpen && Inventory.Shared.IsUsingItem( "s2_boskey_1" ) )
					{
						m_isOpen = true;
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
					}
					else if( m_isOpen )
						return true;

					return false;
				}
				else if( this.name.Equals("Machine") )
				{
					// Machine is gated only while child 0 is inactive. Once that child is active,
					// control reaches the break and IsCanFind returns true with no item needed.
					if( !transform.GetChild(0).gameObject.activeSelf )
					{
						if( affectedObjs[0].activeSelf )
						{
							// Passes only when affectedObjs[0] is active and s2_phone_3 is in use.
							// Both failure paths return false and show damage type 1 with argument
							// 2.
							if( Inventory.Shared.IsUsingItem( "s2_phone_3" ) )
								return true;
							else
							{

								// The IsDamage check stops a second damage effect from starting
								// while one is already showing.
								if( !DamageController.IsDamage )
									DamageController.GetInstance().Show_DamageType_1(2, null);
							}

							return false;
						}
						else
						{
							if( !DamageController.IsDamage )
								DamageController.GetInstance().Show_DamageType_1(2, null);
						}

						return false;
					}
				}
			}
			break;

			case 3:
			{
				if( this.name.Equals("rail_p_cover") )
				{
					return Inventory.Shared.IsUsingItem( "s3_carkey" );
				}
				else if( this.name.Equals("rail_p_keyhole_1") )
				{
					return Inventory.Shared.IsUsingItem( "s3_key3" );
				}
			}
			break;

			case 4:
			{
				if( this.name.Equals("s3_1_table_1") )
				{
					return Inventory.Shared.IsUsingItem( "s4_sword" );
				}
				else if( this.name.Equals("s3_2_switch_p_lock_1") )
				{
					return Inventory.Shared.IsUsingItem( "s4_axe" );
				}
			}
			break;

			case 5:
			{
				if( this.name.Equals("floor_1") )
				{
					return Inventory.Shared.IsUsingItem( "s5_knife" );
				}
				else if( this.name.Equals("puzzle_2") )
				{
					return Inventory.Shared.IsUsingItem( "s5_umbrella" );
				}
				else if( this.name.Equals("mirror") )
				{
					return Inventory.Shared.IsUsingItem( "s5_pen_2" );
				}
				else if( this.name.Equals("puzzle_frame_1") )
				{
					// Same two-tap pattern as machinepress_2: the unlocking tap uses up s5_key1
					// and returns false, and later taps return true.
					if( !m_isOpen && Inventory.Shared.IsUsingItem( "s5_key1" ) )
					{
						m_isOpen = true;
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
					}
					else if( m_isOpen )
						return true;

					return false;
				}
			}
			break;

			case 6:
			{
				if( this.name.Equals("s1_2_spanner_1") )
				{
					// Either mop variant is accepted.
					return Inventory.Shared.IsUsingItem( "s6_mop_1" ) || Inventory.Shared.IsUsingItem( "s6_mop_2" );
				}
			}
			break;

			case 8:
			{
				if( this.name.Equals("safe_a_1") )
				{
					// Two-tap safe. Unlike the stage 2 and 5 objects, this branch does not remove
					// the key. The first tap with the key returns false, a later tap plays the
					// open sound and returns true, and a tap with a wrong item plays a third sound
					// and returns false.
					if( !m_isOpen && Inventory.Shared.IsUsingItem( "s8_key_a" ) )
					{
						m_isOpen = true;
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
					}
					else if( m_isOpen )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
						return true;
					}
					else
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
					}

					return false;
				}
				else if( this.name.Equals("safe_b_1") )
				{
					if( !m_isOpen && Inventory.Shared.IsUsingItem( "s8_key_b" ) )
					{
						m_isOpen = true;
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
					}
					else if( m_isOpen )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
						return true;
					}
					else
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);

					}

					return false;
				}
				else if( this.name.Equals("safe_ab_1") )
				{
					if( !m_isOpen && Inventory.Shared.IsUsingItem( "s8_key_ab" ) )
					{
						m_isOpen = true;
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						// Of the three safes, only the combined one clears hint 3, and it does so
						// when it unlocks.
						Hint_Controller.GetInstance().Set_HintClear(3);
					}
					else if( m_isOpen )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
						return true;
					}
					else
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
					}

					return false;
				}
				else if( this.name.Equals("LeverObj") )
				{
					// LeverObj needs s8_lever. The matching Find branch removes the item after the
					// tap succeeds.
					return Inventory.Shared.IsUsingItem( "s8_lever" );
				}
			}
			break;

			case 9:
			{
				if( this.name.Equals("s2_2_floor_1") )
				{
					return Inventory.Shared.IsUsingItem( "s9_clawbar" );
				}
			}
			break;

			case 10:
			{
				if( this.name.Equals("Button_1_Collider") )
				{
					return Inventory.Shared.IsUsingItem( "s10_button" );
				}
				else if( this.name.Equals("gunsafe_door_1") )
				{
					// gunsafe_door_1 is refused with a sound only while affectedObjs[1] is
					// inactive. Once that object is active, control falls through to true.
					if( !affectedObjs[1].activeSelf )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);

						return false;
					}
				}
			}
			break;

			case 13:
			{
				if( this.name.Equals("balloon_1") )
				{
					return Inventory.Shared.IsUsingItem( "s3_dart" );
				}
			}
			break;

			case 14:
			{
				if( this.name.Equals("glass_1") )
				{
					return Inventory.Shared.IsUsingItem( "s4_hammer" );
				}
			}
			break;

			case 16:
			{
				if( this.name.Equals("web_1") )
				{
					return Inventory.Shared.IsUsingItem( "s6_racket_1" );
				}
			}
			break;

			case 17:
			{
				if( this.name.Equals("table_1") )
				{
					// The unlocking tap plays the sound, clears the sprite, clears m_isLock and
					// uses up s7_1_key, yet still returns false. Only a later tap succeeds,
					// through the final return true.
					if( m_isLock )
					{
						if( Inventory.Shared.IsUsingItem( "s7_1_key" ) )
						{
							SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
							TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
							m_isLock = false;
							
							Inventory.Shared.RemoveUsingItem();
						}

						return false;
					}
				}
				else if( this.name.Equals("cupboard_door_2_1") )
				{
					// Same lock pattern as table_1, but this object needs s7_3_key.
					if( m_isLock )
					{
						if( Inventory.Shared.IsUsingItem( "s7_3_key" ) )
						{
							SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
							TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
							m_isLock = false;
							
							Inventory.Shared.RemoveUsingItem();
						}

						return false;
					}
				}
			}
			break;

			case 18:
			{
				if( this.name.Equals("doll_door_1") )
				{
					// Same lock pattern, keyed by s8_key. Unlocking also clears hint 1.
					if( m_isLock )
					{
						if( Inventory.Shared.IsUsingItem( "s8_key" ) )
						{
							SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
							Hint_Controller.GetInstance().Set_HintClear(1);
							TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
							m_isLock = false;
							
							Inventory.Shared.RemoveUsingItem();
						}

						return false;
					}
				}
			}
			break;

			case 19:
			{
				if( this.name.Equals("speaker_1") )
				{
					return Inventory.Shared.IsUsingItem( "s9_knife" );
				}
				else if( this.name.Equals("cabinet") )
				{
					return Inventory.Shared.IsUsingItem( "s9_key" );
				}
				else if( this.name.Equals("sensor_1") )
				{
					return Inventory.Shared.IsUsingItem( "s9_bow_2" );
				}
				else if( this.name.Equals("secret_glass_1") )
				{
					return Inventory.Shared.IsUsingItem( "s9_hammer_2" );
				}
			}
			break;

			case 20:
			{
				if( this.name.Equals("ricebowl_1") )
				{
					return Inventory.Shared.IsUsingItem( "s10_can_2" );
				}
			}
			break;
		}

		// Default for every unlisted stage and name, and for the unlocked lock objects and
		// active-child Machine that break out above.
		return true;
	}

	/// <summary>
	/// The order is fixed: gate, sprite flip, stage effects, child state, base Find, then the
	/// collider is turned off. Because the collider ends disabled, each object goes through this
	/// once unless something turns its collider back on.
	/// </summary>
	public override void Find()
	{
		// Short-circuit evaluation means IsCanFind, and its state changes, run only when IsExist
		// is true.
		if( IsExist() && IsCanFind() )
		{
			if( IsCanEnableSprite() )
			{
				// Uses the UI sprite when no SpriteRenderer is set. Either way the current enabled
				// state is flipped, not forced on.
				if( m_spriteRenderer == null )
					EnableSprite(!m_UIsprite.enabled);
				else
					EnableSprite(!m_spriteRenderer.enabled);
			}

			// Effects that run only after the gate passed. The names must match those in
			// IsCanFind, or the object gets the default gate with no effects.
			switch( InGameManager.CurStage )
			{
				case 1:
				{
					if( this.name.Equals("Door_Room1") )
					{
						// Get_UsingItemName is read before RemoveUsingItem in every branch that
						// calls both.
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
					}
					else if( this.name.Equals("Sand") )
					{
						// Turning off the collider first stops the object from being tapped again
						// during the 3-second delay before ShowObjectDelay runs.
						GetComponent<Collider2D>().enabled = false;
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
						Invoke("ShowObjectDelay", 3.0f);
						Inventory.Shared.RemoveUsingItem();
					}
					else if( this.name.Equals("frame_p_bg2") )
					{
						Hint_Controller.GetInstance().Set_HintClear(5);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
						Inventory.Shared.RemoveUsingItem();
					}
					else if( this.name.Equals("faucet_p_key2_1") )
					{
						Hint_Controller.GetInstance().Set_HintClear(3);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
						// Unlike the other stage 1 items, the spanner is not removed here.
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
					}
				}
				break;

				case 2:
				{
					if( this.name.Equals("monitor_1") )
					{
						Hint_Controller.GetInstance().Set_HintClear(0);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
					}
					else if( this.name.Equals("steelplate_1") )
					{
						Hint_Controller.GetInstance().Set_HintClear(1);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
					}
					else if( this.name.Equals("machinepress_2") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
					}
					else if( this.name.Equals("Machine") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );

						// The Machine tap hides affectedObjs[1]. IsCanFind needed affectedObjs[0]
						// to be active for this branch to run.
						affectedObjs[1].SetActive(false);
					}
				}
				break;

				case 3:
				{
					if( this.name.Equals("rail_p_keyhole_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_36_s25);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
						Inventory.Shared.RemoveUsingItem();
					}
					else if( this.name.Equals("rail_p_cover") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
					}
				}
				break;

				case 4:
				{
					if( this.name.Equals("s3_1_table_1") )
					{
					 	SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
					}
					else if( this.name.Equals("s3_1_table_3_Open") )
					{
						Hint_Controller.GetInstance().Set_HintClear(1);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
					}
					else if( this.name.Equals("s3_2_switch_p_lock_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), true );
					}
					else if( this.name.Equals("s3_1_frame_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
					}
					else if( this.name.Equals("s3_1_frame_2") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
					}
					else if( this.name.Equals("s3_1_frame_3") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
					}
					else if( this.name.Equals("s3_2_box_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
					}
					else if( this.name.Equals("s3_2_box_p_cover_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
					}
				}
				break;

				case 5:
				{
					if( this.name.Equals("floor_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );

						// Hint 0 is cleared only when affectedObjs[0] is already active at the
						// moment of this tap.
						if( affectedObjs[0].activeSelf )
							Hint_Controller.GetInstance().Set_HintClear(0);
					}
					else if( this.name.Equals("puzzle_2") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
						Hint_Controller.GetInstance().Set_HintClear(1);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
					}
					else if( this.name.Equals("puzzle_frame_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
					}
					else if( this.name.Equals("mirror") )
					{
						if( DataManager.Shard.Load_Data( "Chapter_1_Stage_5_GetSecretItem" ) != null )
							b_activeChild = false;

						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
						Hint_Controller.GetInstance().Set_HintClear(5);
					}
				}
				break;

				case 6:
				{
					if( this.name.Equals("s1_2_spanner_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
					}
				}
				break;

				case 8:
				{
					if( this.name.Equals("Room3_lever_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
						// Hides affectedObjs[0] and turns on the collider of affectedObjs[1],
						// which makes the next object tappable.
						affectedObjs[0].SetActive(false);
						affectedObjs[1].GetComponent<Collider2D>().enabled = true;
					}
					else if( this.name.Equals("LeverObj") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
						// LeverObj uses up s8_lever here. IsCanFind only checked for it.
						Inventory.Shared.RemoveUsingItem();
					}
				}
				break;

				case 9:
				{
					if( this.name.Equals("s2_2_floor_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
						Hint_Controller.GetInstance().Set_HintClear(0);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
					}
				}
				break;

				case 10:
				{
					if( this.name.Equals("gunsafe_door_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
						// Turns on the collider of affectedObjs[0] so the next object can be
						// tapped after the door.
						affectedObjs[0].GetComponent<Collider2D>().enabled = true;
					}
					else if( this.name.Equals("Button_1_Collider") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);
					}
				}
				break;

				case 13:
				{
					if( this.name.Equals("balloon_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
						Hint_Controller.GetInstance().Set_HintClear(0);
					}
				}
				break;

				case 14:
				{
					if( this.name.Equals("glass_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
						affectedObjs[0].GetComponent<Collider2D>().enabled = true;
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Hint_Controller.GetInstance().Set_HintClear(0);
					}
					else if( this.name.Equals("sand_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
						Hint_Controller.GetInstance().Set_HintClear(1);
					}
					else if( this.name.Equals("scorpion_top_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
					}
					else if( this.name.Equals("coffin_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
					}
				}
				break;

				case 16:
				{
					if( this.name.Equals("drawer_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
					}
					else if( this.name.Equals("web_1") && Inventory.Shared.IsUsingItem( "s6_racket_1" ) )
					{
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
						UI_GetItem.GetInstance().Set_Get_Item( "s6_racket_2" );
					}
				}
				break;

				case 17:
				{
					if( this.name.Equals("table_1") )
					{
						// The sound plays only on the tap after unlocking, because the unlocking
						// tap returned false in IsCanFind.
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
					}
					else if( this.name.Equals("cupboard_door_2_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
					}
				}
				break;

				case 18:
				{
					if( this.name.Equals("box_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer);
					}
					else if( this.name.Equals("draw") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
					}
					else if( this.name.Equals("robot_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
					}
					else if( this.name.Equals("doll_door_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
					}
				}
				break;

				case 19:
				{
					if( this.name.Equals("speaker_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
					}
					else if( this.name.Equals("cabinet") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();
						affectedObjs[0].GetComponent<Collider2D>().enabled = true;
					}
					else if( this.name.Equals("sensor_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
						Hint_Controller.GetInstance().Set_HintClear(2);

						// SendMessage finds receivers by method name at runtime, so renaming these
						// methods on that object's components breaks this link. The default
						// options log an error when no receiver exists. Find is sent twice in a
						// row to the same object.
						affectedObjs[0].SendMessage("Set_IsPuzzle_UnLock");
						affectedObjs[0].SendMessage("Find");
						affectedObjs[0].SendMessage("Find");
					}
					else if( this.name.Equals("secret_glass_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						affectedObjs[0].GetComponent<Collider2D>().enabled = true;
						// Turns on the collider of affectedObjs[0] and also activates
						// affectedObjs[1].
						affectedObjs[1].SetActive(true);
						Hint_Controller.GetInstance().Set_HintClear(12);
					}
				}
				break;

				case 20:
				{
					if( this.name.Equals("ricebowl_1") )
					{
						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
						TouchController.GetInstance().Set_Touch_UseItemSprite( Inventory.Shared.Get_UsingItemName(), false );
						Inventory.Shared.RemoveUsingItem();

						// Plays looping Spine animation "ani_1_3" on track 0 of affectedObjs[0].
						// The tap target then moves: the collider on [0] is turned off and the one
						// on [1] is turned on.
						affectedObjs[0].GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "ani_1_3", true );
						affectedObjs[0].GetComponent<Collider2D>().enabled = false;
						affectedObjs[1].GetComponent<Collider2D>().enabled = true;
						Hint_Controller.GetInstance().Set_HintClear(2);
					}
				}
				break;
			}

			// Needs at least one child, or GetChild(0) throws. The child gets whatever
			// b_activeChild holds at this moment, including the mirror's change above.
			transform.GetChild(0).gameObject.SetActive(b_activeChild);

			// The base Find runs after the stage effects and child update and before this object's
			// own collider is turned off.
			base.Find();

			EnableCollider(false);
		}
	}
}
