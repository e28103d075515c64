/*
 * Combines items at a liquid container. The liquid item fills it, a plain paper placed in it
 * becomes a soaked paper, and tweezers lift the soaked paper out as "s10_paper_2". A touch holding
 * none of the three items picks up a plain paper, or triggers damage while the liquid is present
 * and no tweezers are held.
 */
using UnityEngine;

public class S10_Popup_3 : UI_Popup_Base
{
    //액체 부품
    [SerializeField]
    private GameObject      m_Solution;         //액체
    [SerializeField]
    private GameObject      m_Paper;            //일반 종이
    [SerializeField]
    private GameObject      m_SolutionPaper;    //액체가 든 종이



    //액체 함수
    public void Set_UseSolution()
    {
        // Each item branch returns, so the order of checks matters: the code below runs only when
        // none of these three items is held.
        if (Inventory.Shared.IsUsingItem("s10_solution") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Solution.SetActive(true);

            // A plain paper already in place soaks as soon as the liquid arrives.
            if (m_Paper.activeSelf == true)
            {
                m_Paper.SetActive(false);
                m_SolutionPaper.SetActive(true);
            }
            return;
        }
        else if (Inventory.Shared.IsUsingItem("s10_paper_1") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            if (m_Solution.activeSelf == true)
            { m_SolutionPaper.SetActive(true); }
            else
            { m_Paper.SetActive(true); }
            return;
        }
        else if (Inventory.Shared.IsUsingItem("s10_paper_2") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);

            // Without liquid, the paper is not consumed and only the sound plays.
            if (m_Solution.activeSelf == true)
            {
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_SolutionPaper.SetActive(true);
            }
            return;
        }

        if (m_Solution.activeSelf == true)
        {
            // Tweezers stay in the inventory. If no soaked paper is present, the call ends with
            // nothing else changed.
            if (Inventory.Shared.IsUsingItem("s10_tweezers") == true)
            {
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

                if (m_SolutionPaper.activeSelf == true)
                {
                    Hint_Controller.GetInstance().Set_HintClear(2);
                    UI_GetItem.GetInstance().Set_Get_Item("s10_paper_2");
                    m_SolutionPaper.SetActive(false);
                    return;
                }
            }
            else
            {
                Select_Damage();
                return;
            }
        }
        else if (m_Paper.activeSelf == true)
        {
            // With no liquid, a touch takes the plain paper back as "s10_paper_1".
            UI_GetItem.GetInstance().Set_Get_Item("s10_paper_1");
            m_Paper.SetActive(false);
        }
    }


    //공격함수
    private void Select_Damage()
    {
        if (DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }

    private void DamageEnd()
    {

    }
}
