/*
 * Shows one of three liquid levels chosen through Set_Gimic. With s5_syringe_1 in use, it
 * exchanges the syringe for s5_syringe_2 and hides the third liquid. With any other item, or none,
 * it shows damage.
 */
using UnityEngine;
using System.Collections.Generic;
using COMMON;
using Spine.Unity;

public class S15_Popup_7 : UI_Popup_Base
{
    [SerializeField]
    private List<GameObject> m_Liquid_List = new List<GameObject>();
    
    public override void Set_Gimic(int _index = 0)
    {
        for (int i = 0; i < m_Liquid_List.Count; i++)
        {
            m_Liquid_List[i].SetActive(false);
        }

        // The list is cleared first, so at most one liquid shows. An index other than 0, 1 or 2
        // leaves them all hidden.
        if (_index == 0)
        {
            m_Liquid_List[0].SetActive(true);
        }
        else if (_index == 1)
        {
            m_Liquid_List[1].SetActive(true);
        }
        else if (_index == 2)
        {
            m_Liquid_List[2].SetActive(true);
        }
    }

    public void Get_Item()
    {
        if (Inventory.Shared.IsUsingItem("s5_syringe_1"))
        {
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            UI_GetItem.GetInstance().Set_Get_Item("s5_syringe_2");
            // Only the third liquid is hidden here, whichever one Set_Gimic showed.
            m_Liquid_List[2].SetActive(false);
            m_SuccessFunc(0);
        }
        else
        {
            Select_Damage();
        }
    }

    public void Select_Damage()
    {
        if (DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
        }
    }

    private void DamageEnd()
    {
        
    }
}
