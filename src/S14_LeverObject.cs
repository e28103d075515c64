/*
 * A burning lever. While the fire object is active, using "s4_extinguisher" consumes the item,
 * hides the fire, enables the lever collider in the popup, shows the slab item, disables this
 * object's collider and clears hint 3.
 */
using UnityEngine;

public class S14_LeverObject : Obj_ExistHidedItem
{
    [SerializeField]
    private GameObject m_Spine_Fire;
    [SerializeField]
    private Collider2D m_Popup_LeverCollider;
    [SerializeField]
    private GameObject m_Item_slab_3;

    protected override bool IsCanFind()
    {
        if (m_Spine_Fire.activeSelf == true)
        {
            if (Inventory.Shared.IsUsingItem("s4_extinguisher") == true)
            {
                // ЛчПюЕх
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);

                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);

                Inventory.Shared.RemoveUsingItem();

                m_Spine_Fire.SetActive(false);
                m_Popup_LeverCollider.enabled = true;
                m_Item_slab_3.SetActive(true);

                GetComponent<Collider2D>().enabled = false;

                Hint_Controller.GetInstance().Set_HintClear(3);
            }
            else
            {
                // Any other tap while the fire burns shows damage type 1 with value 4.
                Select_Damage();
            }
        }

        // Returns true on every path, including when the fire is already out and the tap does
        // nothing.
        return true;
    }

    private void Select_Damage()
    {
        // The IsDamage check stops a second damage display from starting while one is already
        // showing.
        if (DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(4, DamageEnd);
        }
    }

    private void DamageEnd()
    {

    }

    public override void Find()
    {
        if (IsCanFind())
        {
            
        }
    }
}
