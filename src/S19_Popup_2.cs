/*
 * Runs a panel in four steps. The knife removes the lock and enables the cover's collider, and
 * tapping the cover opens it, shows the lever and wire slot and calls m_SuccessFunc(0). The wire
 * item is then fitted. The lever switches on, calling m_SuccessFunc(1), only once the wire is
 * visible.
 */
using UnityEngine;

public class S19_Popup_2 : UI_Popup_Base
{
    [ SerializeField ] private GameObject m_Lock;
    [ SerializeField ] private Collider2D m_Cover_1;
    [ SerializeField ] private GameObject m_Cover_2;
    [ SerializeField ] private GameObject m_WireCollider;
    [ SerializeField ] private GameObject m_Wire;

    [ SerializeField ] private GameObject m_LeverOff;
    [ SerializeField ] private GameObject m_LeverOn;
    #region Func
    public void Use_Knife()
    {
        if(Inventory.Shared.IsUsingItem("s9_knife"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            //이 때는 사라지지 않음;
            m_Lock.SetActive(false);
            // Use_Cover checks nothing itself, and this class enables the cover's collider only
            // here.
            m_Cover_1.enabled = true;
            Hint_Controller.GetInstance().Set_HintClear(3);
        }
    }

    public void Use_Cover()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
        m_Cover_1.gameObject.SetActive(false);
        m_Cover_2.SetActive(true);
        m_LeverOff.SetActive(true);
        m_WireCollider.SetActive(true);
        m_SuccessFunc(0);
    }

    public void Use_Wire()
    {
        if(Inventory.Shared.IsUsingItem("s9_wire"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_WireCollider.SetActive(false);
            m_Wire.SetActive(true);
        }
    }

    public void Use_Lever()
    {
        // Without the wire the tap is ignored, so the lever cannot be switched on early.
        if(m_Wire.activeSelf)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
            m_LeverOff.SetActive(false);
            m_LeverOn.SetActive(true);
            m_SuccessFunc(1);
        }
    }
    #endregion
}
