/*
 * Opens a plant case in two item steps, chosen by which objects are visible. The hammer turns the
 * first glass into the cracked second glass and clears hint 7. After that, the knife replaces the
 * plant with its broken version, grants the plant item and clears hint 8, but only while the plant
 * is still shown.
 */
using UnityEngine;

public class S19_Plant : Obj_ExistHidedItem
{
    [ SerializeField ] private GameObject m_Glass_1;
    [ SerializeField ] private GameObject m_Glass_2;
    [ SerializeField ] private GameObject m_Plant_Item;
    [ SerializeField ] private GameObject m_PlantBroken;

    protected override bool IsCanFind()
    {
        // Neither the hammer nor the knife is removed from the inventory here.
        if(m_Glass_1.activeSelf)
        {
            if(Inventory.Shared.IsUsingItem("s9_hammer_2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                m_Glass_1.SetActive(false);
                m_Glass_2.SetActive(true);
                Hint_Controller.GetInstance().Set_HintClear(7);
            }
        }
        else if(m_Glass_2.activeSelf && m_Plant_Item.activeSelf)
        {
            if(Inventory.Shared.IsUsingItem("s9_knife"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);    
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                m_Plant_Item.SetActive(false);
                m_PlantBroken.SetActive(true);
                UI_GetItem.GetInstance().Set_Get_Item("s9_plant_1");
                // Turning off the collider ends all interaction once the plant item has been
                // granted.
                GetComponent<Collider2D>().enabled = false;
                Hint_Controller.GetInstance().Set_HintClear(8);
            }
        }
        return true;
    }

    public override void Find()
    {
        if (IsCanFind())
        {

        }
    }
}
