/*
 * Lets the player break the robot with the gun: while the intact robot is shown, using the gun
 * swaps it for the broken version and clears hint 0, without removing the gun.
 */
using UnityEngine;

public class S18_Robot : Obj_ExistHidedItem
{
    [SerializeField] private GameObject m_Robot;
    [SerializeField] private GameObject m_Robot_Broken;

    protected override bool IsCanFind()
    {
        // Returns false only while a popup animation is playing; otherwise it returns true whether
        // or not the gun was used.
        if(COMMON.Common.Shared.m_isPopupAni) return false;

        if(m_Robot.activeSelf && Inventory.Shared.IsUsingItem("s8_gun"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);           
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
            m_Robot.SetActive(false);
            m_Robot_Broken.SetActive(true);
            Hint_Controller.GetInstance().Set_HintClear(0);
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
