/*
 * Handles a tap on the fridge: if the second wire is hidden and the selected inventory item is
 * "s6_nipper", it swaps the wire objects, enables the fridge collider and passes 2 to
 * Set_HintClear.
 */
using UnityEngine;

public class S16_Frige : Obj_ExistHidedItem
{
    [SerializeField]
    private GameObject m_Wire_1;
    [SerializeField]
    private GameObject m_Wire_2;
    [SerializeField]
    private Collider2D m_Frige_Collider;

    protected override bool IsCanFind()
    {
        // Testing m_Wire_2 makes this a one-time change, since the block itself activates that
        // wire.
        if (!this.m_Wire_2.activeSelf && Inventory.Shared.IsUsingItem("s6_nipper"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
            this.m_Wire_1.SetActive(false);
            this.m_Wire_2.SetActive(true);
            this.m_Frige_Collider.enabled = true;
            Hint_Controller.GetInstance().Set_HintClear(2);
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
