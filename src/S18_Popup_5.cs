/*
 * Runs a tooth-pulling order puzzle. Each of six tooth buttons hides its tooth and records its
 * index, and each pull must match the next entry of the order 3, 0, 5, 1, 2, 4. A wrong pull shows
 * the crocodile bite and starts a damage sequence, whose callback restores every tooth and clears
 * the progress. Six correct pulls hide the cover, show the jewel and call m_SuccessFunc(0);
 * Get_Item later calls m_SuccessFunc(1).
 */
using System.Collections.Generic;
using UnityEngine;

public class S18_Popup_5 : UI_Popup_Base
{
    [ SerializeField ] private GameObject m_Cover;
    [ SerializeField ] private GameObject m_Jewel;
    [ SerializeField ] private GameObject m_Crocodile;
    [ SerializeField ] private GameObject m_CrocodileBite;

    [ SerializeField ] private List<GameObject> m_ToothList = new List<GameObject>();

    /// <summary>
    /// Tooth indices in the required order: Set_Tooth_4 (index 3) must come first, then Set_Tooth_1
    /// (index 0).
    /// </summary>
    private List<int> m_Solution = new List<int>();
    private List<int> m_SolutionCheck = new List<int>();
    /// <summary>
    /// Number of pulls in the current attempt, which is also the next slot to fill in
    /// m_SolutionCheck.
    /// </summary>
    private int _SolutionCheckIndex;
    private void Start()
    {
        m_Solution.Add(3);
        m_Solution.Add(0);
        m_Solution.Add(5);
        m_Solution.Add(1);
        m_Solution.Add(2);
        m_Solution.Add(4);

        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
        m_SolutionCheck.Add(0);
    }

    #region Func
    private void Set_Tooth(int _index)
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
        m_ToothList[_index].SetActive(false);

        m_SolutionCheck[_SolutionCheckIndex] = _index;
        _SolutionCheckIndex++;
        // Each pull is checked as soon as it is made, so the first wrong tooth ends the attempt.
        if(m_Solution[_SolutionCheckIndex - 1] == m_SolutionCheck[_SolutionCheckIndex - 1])
        {
            if(_SolutionCheckIndex == 6)
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
                m_Cover.SetActive(false);
                m_Jewel.SetActive(true);
                m_SuccessFunc(0);
            }
        }
        else
        {
            Select_Damage();
        }
    }
    #endregion
    #region Input_Func
    public void Set_Tooth_1()
    {
        Set_Tooth(0);
    }

    public void Set_Tooth_2()
    {
        Set_Tooth(1);
    }

    public void Set_Tooth_3()
    {
        Set_Tooth(2);
    }

    public void Set_Tooth_4()
    {
        Set_Tooth(3);
    }

    public void Set_Tooth_5()
    {
        Set_Tooth(4);
    }
    
    public void Set_Tooth_6()
    {
        Set_Tooth(5);
    }

    private void Select_Damage()
    {
        // If a damage sequence is already playing, the wrong pull is not punished again and no
        // reset is scheduled.
        if(!DamageController.IsDamage)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);
            m_Crocodile.SetActive(false);
            m_CrocodileBite.SetActive(true);
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }

    private void DamageEnd()
    {
        // Restores all six teeth and zeroes the progress, so the next attempt starts from the
        // first tooth.
        for(int i = 0; i < m_ToothList.Count; i++)
        {
            m_ToothList[i].SetActive(true);
        }
        for(int i = 0; i < m_SolutionCheck.Count; i++)
        {
            m_SolutionCheck[i] = 0;
        }
        _SolutionCheckIndex = 0;
        m_Crocodile.SetActive(true);
        m_CrocodileBite.SetActive(false);
        //정답이 아니면 체크되었던 것들이 전부 초기화
    }

    public void Get_Item()
    {
        m_SuccessFunc(1);
        Hint_Controller.GetInstance().Set_HintClear(6);
    }
    #endregion
}
