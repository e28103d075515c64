/*
 * Cuts a rope when it is tapped while the s7_knife_2 item is in use. The rope collider is switched
 * off so this happens only once, the intact rope and box are swapped for their cut versions, and
 * hint 1 is cleared.
 */
using UnityEngine;

/**
 * S7_Rope.cs
 * 스테이지 7-18 밧줄
 */
 
public class S7_Rope : Obj_ExistHidedItem
{
    [SerializeField] Collider2D m_RopeCollider;

    [SerializeField] GameObject m_Rope_2;
    [SerializeField] GameObject m_Box3_1;

    [SerializeField] GameObject m_Rope_1;
    [SerializeField] GameObject m_Box3_2;

    protected override bool IsCanFind()
    {
        if (m_RopeCollider.enabled && Inventory.Shared.IsUsingItem("s7_knife_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen); // #006_24
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent); // #006_26

            // The knife is not removed from the inventory here; only its touch sprite is updated.
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);

            m_RopeCollider.enabled = false;

            m_Rope_2.SetActive(false);
            m_Box3_1.SetActive(false);
            m_Rope_1.SetActive(true);
            m_Box3_2.SetActive(true);

            Hint_Controller.GetInstance().Set_HintClear(1);
        }
        
        return true;
    }

    public override void Find()
    {
        if(IsCanFind())
        {
            
        }
    }
}
