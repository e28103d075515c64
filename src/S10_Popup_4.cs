/*
 * Tracks a lens, a light switch and a paper slot as visible objects and reports each change
 * through numbered success codes. The lens can be placed only while the switch is off. Turning the
 * switch on lights a placed lens, and a soaked paper under the lit lens becomes the combined state
 * that clears hint 5. Turning the switch off reverses both changes, and papers can be placed from
 * the inventory or picked back up in any state.
 */
using UnityEngine;

public class S10_Popup_4 : UI_Popup_Base
{
    //종이
    [SerializeField]
    private GameObject      m_Paper;            //일반 종이
    [SerializeField]
    private GameObject      m_SolutionPaper;    //약품이 든 종이
    [SerializeField]
    private GameObject      m_LensSolutionPaper;    //약품과 돋보기

    //돋보기
    [SerializeField]
    private GameObject      m_Lens;             //돋보기
    [SerializeField]
    private GameObject      m_LensOn;           //돋보기 on

    //스위치
    [SerializeField]
    private GameObject      m_SwitchOff;        //스위치 off
    [SerializeField]
    private GameObject      m_SwitchOn;         //스위치 on


    //돋보기 함수
    public void Set_UseLens()
    {
        // With the switch on, any touch here triggers damage. With it off, a held "s10_lens" is
        // consumed and placed, and other items do nothing.
        if (m_SwitchOff.activeSelf == true)
        {
            if (Inventory.Shared.IsUsingItem("s10_lens") == true)
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_Lens.SetActive(true);

                m_SuccessFunc(0);
                return;
            }
        }
        else
        {
            Select_Damage();
            return;
        }
    }


    //종이
    public void Set_UsePaper()
    {
        if (Inventory.Shared.IsUsingItem("s10_paper_1") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Paper.SetActive(true);

            m_SuccessFunc(3);
            return;
        }
        else if (Inventory.Shared.IsUsingItem("s10_paper_2") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            // A soaked paper placed under an already lit lens goes straight to the combined state
            // with code 5. Otherwise it lies alone with code 4, and Set_UseSwitch can combine it
            // later.
            if (m_LensOn.activeSelf == true)
            {
                Hint_Controller.GetInstance().Set_HintClear(5);
                m_LensSolutionPaper.SetActive(true);
                m_SuccessFunc(5);
            }
            else
            {
                m_SolutionPaper.SetActive(true);
                m_SuccessFunc(4);
            }
            return;
        }

        // Pickups run only when no paper item is held. A soaked paper in either display comes back
        // as "s10_paper_2" and a plain one as "s10_paper_1", both reporting code 6.
        if (m_SolutionPaper.activeSelf == true || m_LensSolutionPaper.activeSelf == true)
        {
            UI_GetItem.GetInstance().Set_Get_Item("s10_paper_2");

            m_SolutionPaper.SetActive(false);
            m_LensSolutionPaper.SetActive(false);
            m_SuccessFunc(6);

            return;
        }
        else if (m_Paper.activeSelf == true)
        {
            UI_GetItem.GetInstance().Set_Get_Item("s10_paper_1");

            m_Paper.SetActive(false);
            m_SuccessFunc(6);
        }
    }


    //스위치
    public void Set_UseSwitch()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);

        // The on and off objects are always toggled together in opposite states, so the on
        // object's visibility is the switch state.
        if (m_SwitchOn.activeSelf == true)
        {
            m_SwitchOn.SetActive(false);
            m_SwitchOff.SetActive(true);

            // Turning the switch off unlights the lens (code 2) and turns a combined paper back
            // into a soaked one (code 4).
            if (m_LensOn.activeSelf == true)
            {
                m_Lens.SetActive(true);
                m_LensOn.SetActive(false);
                m_SuccessFunc(2);
            }

            if (m_LensSolutionPaper.activeSelf == true)
            {
                m_SolutionPaper.SetActive(true);
                m_LensSolutionPaper.SetActive(false);
                m_SuccessFunc(4);
            }
        }
        else
        {
            m_SwitchOn.SetActive(true);
            m_SwitchOff.SetActive(false);

            // Turning the switch on lights only a placed lens (code 1), and only then converts a
            // soaked paper. Example: soaked paper placed (4), lens placed (0), then switch on
            // reports 1 and then 5.
            if (m_Lens.activeSelf == true)
            {
                m_Lens.SetActive(false);
                m_LensOn.SetActive(true);
                m_SuccessFunc(1);

                if (m_SolutionPaper.activeSelf == true)
                {
                    m_SolutionPaper.SetActive(false);
                    m_LensSolutionPaper.SetActive(true);

                    m_SuccessFunc(5);
                    Hint_Controller.GetInstance().Set_HintClear(5);
                }
            }
        }
    }


    //공격함수
    private void Select_Damage()
    {
        // Passes 1 as the damage type and is skipped while a damage effect is already active.
        if (DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
        }
    }

    private void DamageEnd()
    {

    }
}
