/*
 * Runs a three-slot battery panel behind a card-locked cover and an on/off switch.
 * m_Slot_BatteryIndex_List records which battery sprite index each slot holds, or -1 for an empty
 * slot. Use_Card removes the cover, and the switch methods then move the panel between two states:
 * lightning plus a damage collider, or reachable battery slots. Set_Slot_1 to Set_Slot_3 either
 * insert the battery item in use or take the stored one back. Turning the switch back on first
 * runs BatteryCheck, which ends the puzzle once every slot holds index 2.
 */
using UnityEngine;
using System.Collections.Generic;
using COMMON;
using Spine.Unity;

public class S15_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_CardLight;
    [SerializeField]
    private GameObject m_Cover;
    [SerializeField]
    private GameObject m_SpineLightning;
    [SerializeField]
    private GameObject m_SwitchOn;
    [SerializeField]
    private GameObject m_SwitchOff;
    [SerializeField]
    private Collider2D m_Damage_Collider;
    [SerializeField]
    private List<Sprite> m_Battery_Sprite_List = new List<Sprite>();
    [SerializeField]
    private List<Collider2D> m_BatterySlot_Collider_List = new List<Collider2D>();
    [SerializeField]
    private List<UI2DSprite> m_Battery_UI2DSprite_List = new List<UI2DSprite>();

    /// <summary>
    /// Starts true, so until the switch is used the lightning state is the one Use_Card applies.
    /// </summary>
    private bool m_IsSwitchOn = true;
    /// <summary>
    /// One entry per slot, parallel to m_Battery_UI2DSprite_List and m_BatterySlot_Collider_List:
    /// -1 means empty, and 0, 1 or 2 index m_Battery_Sprite_List and map to items s5_battery_1 to
    /// s5_battery_3.
    /// </summary>
    private List<int> m_Slot_BatteryIndex_List = new List<int>();

    private void Start()
    {
        // Initial layout is slot 0 empty, slot 1 holding battery index 1 and slot 2 holding index
        // 2, so BatteryCheck fails at slot 0 from the start.
        m_Slot_BatteryIndex_List.Add(-1);
        m_Slot_BatteryIndex_List.Add(1);
        m_Slot_BatteryIndex_List.Add(2);

        // The UI sprites for the two pre-filled slots must be set here by hand, because the
        // serialized sprites are not driven by the index list.
        m_Battery_UI2DSprite_List[1].sprite2D = m_Battery_Sprite_List[1];
        m_Battery_UI2DSprite_List[1].gameObject.SetActive(true);
        m_Slot_BatteryIndex_List[1] = 1;

        m_Battery_UI2DSprite_List[2].sprite2D = m_Battery_Sprite_List[2];
        m_Battery_UI2DSprite_List[2].gameObject.SetActive(true);
        m_Slot_BatteryIndex_List[2] = 2;
    }

    public void Use_Card()
    {
        // Nothing happens unless the card is the item in use. The card is consumed, so this branch
        // runs at most once per card.
        if (Inventory.Shared.IsUsingItem("s5_card"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            Hint_Controller.GetInstance().Set_HintClear(1);

            m_CardLight.SetActive(true);
            m_Cover.SetActive(false);

            // With the cover gone, the current switch state decides which group is live: lightning
            // and damage, or the slot colliders. The two groups are never enabled together.
            if (m_IsSwitchOn)
            {
                m_SpineLightning.SetActive(true);
                m_Damage_Collider.enabled = true;

                for (int i = 0; i < m_BatterySlot_Collider_List.Count; i++)
                {
                    m_BatterySlot_Collider_List[i].enabled = false;
                }
            }
            else
            {
                m_SpineLightning.SetActive(false);
                m_Damage_Collider.enabled = false;

                for (int i = 0; i < m_BatterySlot_Collider_List.Count; i++)
                {
                    m_BatterySlot_Collider_List[i].enabled = true;
                }
            }

            m_SuccessFunc(0);
        }
    }

    /// <summary>
    /// Despite its name, this leaves the switch in the off state, showing m_SwitchOff and setting
    /// m_IsSwitchOn to false.
    /// </summary>
    public void Use_SwtichOn()
    {
        if (Common.Shared.m_isPopupAni || m_IsSuccess)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);

        // While the cover is still in place there is no lightning to hide, so only the switch
        // visuals and the flag change.
        if (!m_Cover.activeSelf)
        {
            m_SpineLightning.SetActive(false);
            m_Damage_Collider.enabled = false;

            for (int i = 0; i < m_BatterySlot_Collider_List.Count; i++)
            {
                m_BatterySlot_Collider_List[i].enabled = true;
            }
        }

        m_SwitchOn.SetActive(false);
        m_SwitchOff.SetActive(true);
        m_IsSwitchOn = false;
    }

    /// <summary>
    /// Leaves the switch in the on state, the reverse of Use_SwtichOn.
    /// </summary>
    public void Use_SwtichOff()
    {
        if (Common.Shared.m_isPopupAni || m_IsSuccess)
            return;

        // Must run before the lightning is re-enabled. If the check succeeds, m_IsSuccess becomes
        // true and the test below keeps the lightning and damage collider off.
        BatteryCheck();
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);

        if (!m_Cover.activeSelf && !m_IsSuccess)
        {
            m_SpineLightning.SetActive(true);
            m_Damage_Collider.enabled = true;

            for (int i = 0; i < m_BatterySlot_Collider_List.Count; i++)
            {
                m_BatterySlot_Collider_List[i].enabled = false;
            }
        }

        m_SwitchOn.SetActive(true);
        m_SwitchOff.SetActive(false);
        m_IsSwitchOn = true;
    }

    /// <summary>
    /// Callers first check that a battery item is in use. _batteryIndex picks both the sprite and
    /// the value stored for the slot.
    /// </summary>
    private void Set_Battery(int _slotIndex, int _batteryIndex)
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);
        TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
        
        Inventory.Shared.RemoveUsingItem();

        m_Battery_UI2DSprite_List[_slotIndex].sprite2D = m_Battery_Sprite_List[_batteryIndex];
        m_Battery_UI2DSprite_List[_slotIndex].gameObject.SetActive(true);

        m_Slot_BatteryIndex_List[_slotIndex] = _batteryIndex;
    }

    private void Get_Battery(int _slotIndex)
    {
        if (m_IsSuccess)
            return;

        // Hands back the item matching the stored index, so index n gives s5_battery_(n+1). For
        // example, taking from slot 1 at the start yields s5_battery_2.
        if (m_Slot_BatteryIndex_List[_slotIndex] == 0)
        {
            UI_GetItem.GetInstance().Set_Get_Item("s5_battery_1");
        }
        else if (m_Slot_BatteryIndex_List[_slotIndex] == 1)
        {
            UI_GetItem.GetInstance().Set_Get_Item("s5_battery_2");
        }
        else if (m_Slot_BatteryIndex_List[_slotIndex] == 2)
        {
            UI_GetItem.GetInstance().Set_Get_Item("s5_battery_3");
        }

        m_Battery_UI2DSprite_List[_slotIndex].gameObject.SetActive(false);
        // Marks the slot empty, so the next tap on it takes the insert path.
        m_Slot_BatteryIndex_List[_slotIndex] = -1;
    }

    /// <summary>
    /// For slot 0, a tap on an empty slot tries to insert and a tap on a filled slot removes.
    /// </summary>
    public void Set_Slot_1()
    {
        if (m_IsSuccess)
            return;

        // If no battery item is in use, the slot stays empty, but m_SuccessFunc(1) is still
        // called.
        if (m_Slot_BatteryIndex_List[0] == -1)
        {
           if (Inventory.Shared.IsUsingItem("s5_battery_1"))
            {
                Set_Battery(0, 0);
            }
            else if (Inventory.Shared.IsUsingItem("s5_battery_2"))
            {
                Set_Battery(0, 1);
            }
            else if (Inventory.Shared.IsUsingItem("s5_battery_3"))
            {
                Set_Battery(0, 2);
            }
            m_SuccessFunc(1);
        }
        else
        {
            Get_Battery(0);
            m_SuccessFunc(2);
        }
    }

    public void Set_Slot_2()
    {
        if (m_IsSuccess)
            return;

        if (m_Slot_BatteryIndex_List[1] == -1)
        {
            if (Inventory.Shared.IsUsingItem("s5_battery_1"))
            {
                Set_Battery(1, 0);
            }
            else if (Inventory.Shared.IsUsingItem("s5_battery_2"))
            {
                Set_Battery(1, 1);
            }
            else if (Inventory.Shared.IsUsingItem("s5_battery_3"))
            {
                Set_Battery(1, 2);
            }
            m_SuccessFunc(3);
        }
        else
        {
            Get_Battery(1);
            m_SuccessFunc(4);
        }
    }

    /// <summary>
    /// Same insert or remove logic for slot 2, but this method makes no m_SuccessFunc call in
    /// either branch.
    /// </summary>
    public void Set_Slot_3()
    {
        if (m_IsSuccess)
            return;

        if (m_Slot_BatteryIndex_List[2] == -1)
        {
            if (Inventory.Shared.IsUsingItem("s5_battery_1"))
            {
                Set_Battery(2, 0);
            }
            else if (Inventory.Shared.IsUsingItem("s5_battery_2"))
            {
                Set_Battery(2, 1);
            }
            else if (Inventory.Shared.IsUsingItem("s5_battery_3"))
            {
                Set_Battery(2, 2);
            }
        }
        else
        {
            Get_Battery(2);
        }
    }

    /// <summary>
    /// Passes only when every entry equals 2, the index of s5_battery_3. It stops at the first slot
    /// that differs.
    /// </summary>
    private void BatteryCheck()
    {
        bool check = true;

        for (int i = 0; i < m_Slot_BatteryIndex_List.Count; i++)
        {
            if (m_Slot_BatteryIndex_List[i] != 2)
            {
                check = false;
                break;
            }
        }

        if (check)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);
            m_IsSuccess = true;
            Hint_Controller.GetInstance().Set_HintClear(7);
            m_SuccessFunc(5);
        }
    }

    public void Select_Damage()
    {
        if (DamageController.IsDamage == false)
        {
            // The empty DamageEnd is passed as the callback. The IsDamage test keeps a second
            // damage effect from starting while one is running.
            DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
        }
    }

    private void DamageEnd()
    {
        
    }
}
