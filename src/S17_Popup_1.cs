/*
 * Runs a toaster popup. Using "s7_bread_1" puts bread in the toaster and disables m_Collider. The
 * switch runs for three seconds and turns the bread into baked bread. Either loaf can be taken
 * back as an item, which re-enables the collider. m_SuccessFunc gets 0 when bread goes in, 1 when
 * plain bread is taken, 2 when it bakes and 3 when the baked bread is taken.
 */
using UnityEngine;

public class S17_Popup_1 : UI_Popup_Base {

    /// <summary>
    /// Kept off while a loaf is in the toaster, so a second item can't be placed.
    /// </summary>
    [SerializeField] private Collider2D m_Collider = null;
    [SerializeField] private GameObject m_Bread = null;
    [SerializeField] private GameObject m_Bread_Bake = null;

    // 토스트기계
    [SerializeField] private GameObject m_SwitchPop = null;
    [SerializeField] private GameObject m_SwitchPush = null;



    public void Use_Item()
    {
        if (COMMON.Common.Shared.m_isPopupAni) {
            return;
        }
        if (Inventory.Shared.IsUsingItem("s7_bread_1")) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Drawer2);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Bread.SetActive(true);
            m_Collider.enabled = false;
            m_SuccessFunc(0);
        }
    }


    // 빵1 가져가기.
    public void Get_Bread()
    {
        if (COMMON.Common.Shared.m_isPopupAni) {
            return;
        }
        UI_GetItem.GetInstance().Set_Get_Item("s7_bread_1");
        m_Bread.SetActive(false);
        m_Collider.enabled = true;
        m_SuccessFunc(1);
    }


    // 빵2 가져가기.
    public void Get_BreadBake()
    {
        if (COMMON.Common.Shared.m_isPopupAni) {
            return;
        }
        UI_GetItem.GetInstance().Set_Get_Item("s7_bread_2");
        m_Bread_Bake.SetActive(false);
        m_Collider.enabled = true;
        m_SuccessFunc(3);
    }


    // 토스트기계 작동.
    public void Use_Toster()
    {
        // Does nothing while baked bread is waiting to be taken.
        if (m_Bread_Bake.activeSelf) {
            return;
        }
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
        // Blocks Use_Item, Get_Bread and Get_BreadBake until TasterEnd clears the flag three
        // seconds later.
        COMMON.Common.Shared.m_isPopupAni = true;
        // 연출
        m_SwitchPop.SetActive(false);
        m_SwitchPush.SetActive(true);
        // Invoked by name, so the string must match the method name TasterEnd.
        Invoke("TasterEnd", 3f);
    }
    
    private void TasterEnd()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Sheet);
        // 스위치 연출
        m_SwitchPop.SetActive(true);
        m_SwitchPush.SetActive(false);
        // 빵
        if (m_Bread.activeSelf) {
            m_Bread.SetActive(false);
            m_Bread_Bake.SetActive(true);
            m_SuccessFunc(2);
            Hint_Controller.GetInstance().Set_HintClear(0);
        }
        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
