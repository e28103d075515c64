/*
 * Timed gas hazard that ends when the s7_dough item is used on it. Set_GasOn schedules Show_Gas 15
 * seconds later, which plays the gas and 1.4 seconds after that calls Show_GasDamage.
 * Show_GasDamage deals damage and, if lives remain, schedules the next cycle. Disabling
 * m_Collider2D marks the hazard solved, and every step checks it and stops.
 */
using UnityEngine;

public class S7_Dough : Obj_ExistHidedItem
{
    [SerializeField] Collider2D m_Collider2D;
    [SerializeField] Spine.Unity.SkeletonAnimation m_Gas;
    [SerializeField] GameObject m_Dough;


    protected override bool IsCanFind()
    {
        // The dough is used only once, because the collider is switched off right after.
        if(m_Collider2D.enabled && Inventory.Shared.IsUsingItem("s7_dough"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
            Inventory.Shared.RemoveUsingItem();
            m_Collider2D.enabled = false;
            // CancelInvoke without a name stops every pending Show_Gas and Show_GasDamage call on
            // this component.
            CancelInvoke();
            m_Gas.gameObject.SetActive(false);
            m_Dough.SetActive(true);
            // Releases the popup flag in case the dough was used between Show_Gas and
            // Show_GasDamage.
            COMMON.Common.Shared.m_isPopupAni = false;
            Hint_Controller.GetInstance().Set_HintClear(3);
        }
        // Returns true in every case, so Find has no gate.
        return true;
    }

    public override void Find()
    {
        if (IsCanFind())
        {
            
        }
    }

    public void Set_GasOn()
    {
        if (!m_Collider2D.enabled)
            return;
        // Cancels first so only one timer is pending; calling again restarts the 15 second wait.
        CancelInvoke();
        Invoke("Show_Gas", 15);
    }

    void Show_Gas()
    {
        if (!m_Collider2D.enabled)
            return;
        COMMON.Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
        m_Gas.gameObject.SetActive(true);
        m_Gas.AnimationName = "ani_1";
        Invoke("Show_GasDamage", 1.4f);
    }

    void Show_GasDamage()
    {
        if (!m_Collider2D.enabled)
            return;
        m_Gas.AnimationName = "ani_2";
        COMMON.Common.Shared.m_isPopupAni = false;
        Select_Damage();
        // Repeats every 16.4 seconds while lives remain.
        if(InGame_HpController.GetInstance().Get_LifeCount()>0)
            Set_GasOn();
    }

    public void Select_Damage()
    {
        if (!DamageController.IsDamage)
        {
            DamageController.GetInstance().Show_DamageType_1(2, DamageEnd);
        }
    }
    void DamageEnd()
    {
    }

    public void Set_GasOff()
    {
        CancelInvoke();
        // Clears the flag that Show_Gas may have set.
        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
