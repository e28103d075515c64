/*
 * On a tap, if the gear is hidden and the selected item is "s6_saw_3", it plays a sound, consumes
 * that item and shows the gear.
 */
using UnityEngine;

public class S16_Gear : Obj_ExistHidedItem
{
    [SerializeField]
    private GameObject m_Gear;

    protected override bool IsCanFind()
    {
        // The activeSelf test stops a second use once the gear is shown.
        if (!this.m_Gear.activeSelf && Inventory.Shared.IsUsingItem("s6_saw_3"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
            Inventory.Shared.RemoveUsingItem();
            this.m_Gear.SetActive(true);
        }
        return true;
    }

    public override void Find()
    {
        if (this.IsCanFind())
        {
        }
    }
}
