/*
 * Six-press code panel: each of four buttons writes its own index into m_Check (Button_1 writes 0,
 * up to Button_4 writing 3), and the sixth press runs SolutionCheck against the fixed m_Solution.
 * A full match slides the cover up, reports step 0 and enables the key collider. Any mismatch
 * plays the knife damage, and its DamageEnd callback clears the entries for a new attempt. The
 * shared COMMON popup flag blocks presses while the cover animates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S6_Popup_1 : UI_Popup_Base
{
    [SerializeField] private Spine.Unity.SkeletonAnimation m_Spine_Knife;
    [SerializeField] private Transform m_Cover_1;
    [SerializeField] private Collider2D m_KeyCollider;


    [SerializeField] private List<GameObject> m_ButtonList = new List<GameObject>();
    /// <summary>
    /// Expected sequence, filled in Awake; 2,3,1,0,2,0 means Button_3, Button_4, Button_2,
    /// Button_1, Button_3, Button_1.
    /// </summary>
    private List<int> m_Solution = new List<int>();
    /// <summary>
    /// Entries made so far, with -1 marking an empty slot; its Count of six sets how many presses
    /// end an attempt.
    /// </summary>
    private List<int> m_Check = new List<int>();
    /// <summary>
    /// Next slot to write in m_Check, from 0 to 6.
    /// </summary>
    private int m_CheckIndex;


    private void Awake()
    {
        m_Solution.Add(2);
        m_Solution.Add(3);
        m_Solution.Add(1);
        m_Solution.Add(0);
        m_Solution.Add(2);
        m_Solution.Add(0);

        // Same length as m_Solution, so SolutionCheck can compare the two slot by slot.
        m_Check.Add(-1);
        m_Check.Add(-1);
        m_Check.Add(-1);
        m_Check.Add(-1);
        m_Check.Add(-1);
        m_Check.Add(-1);
    }

    #region Buttons
    public void Button_1()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni) return;
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
        // m_CheckIndex is only reset in DamageEnd; presses are ignored while the damage scene holds
        // the popup flag, so none arrives after the sixth and before the reset.
        m_Check[m_CheckIndex] = 0;
        m_CheckIndex++;

        if (m_CheckIndex == m_Check.Count)
            SolutionCheck();
    }
    public void Button_2()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni) return;
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
        m_Check[m_CheckIndex] = 1;
        m_CheckIndex++;

        if (m_CheckIndex == m_Check.Count)
            SolutionCheck();
    }
    public void Button_3()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni) return;
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
        m_Check[m_CheckIndex] = 2;
        m_CheckIndex++;

        if (m_CheckIndex == m_Check.Count)
            SolutionCheck();
    }
    public void Button_4()
    {
        if (m_IsSuccess || COMMON.Common.Shared.m_isPopupAni) return;
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
        m_Check[m_CheckIndex] = 3;
        m_CheckIndex++;

        if (m_CheckIndex == m_Check.Count)
            SolutionCheck();
    }
    #endregion

    void SolutionCheck()
    {
        // The buttons ignore presses while a popup animation runs, so the sixth press never
        // reaches this return.
        if (COMMON.Common.Shared.m_isPopupAni) return;
        bool isSuccess = true;

        // Stops at the first differing slot, so the whole sequence must match in order.
        for (int i = 0; i < m_Check.Count; i++)
        {
            if (m_Solution[i] != m_Check[i])
            {
                isSuccess = false;
                break;
            }
        }
        if(isSuccess)
        {
            m_IsSuccess = true;
            // Held until SuccessCoverAni ends, so no button press lands during the slide.
            COMMON.Common.Shared.m_isPopupAni = true;
            // The coroutine is started by name, so renaming SuccessCoverAni breaks this call
            // without a compile error.
            StartCoroutine("SuccessCoverAni");
            Hint_Controller.GetInstance().Set_HintClear(1);
        }
        else
            Select_Damage();
        
    }

    IEnumerator SuccessCoverAni()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Lazor);
        float _time = 0;
        while (_time < 1f)
        {
            yield return null;
            // Time is advanced before it is used, and Vector3.Lerp clamps its factor to 1, so
            // after about one second the last frame puts the cover exactly at y 267.
            m_Cover_1.localPosition= Vector3.Lerp(new Vector3(0, 0, 0), new Vector3(0, 267, 0), _time+= Time.deltaTime);
        }
        m_SuccessFunc(0);
        // The key becomes touchable only once the cover is fully open.
        m_KeyCollider.enabled = true;
        COMMON.Common.Shared.m_isPopupAni = false;
    }

    public void Select_Damage()
    {
        // Skipped while another damage is playing, and in that case this call does not schedule
        // DamageEnd.
        if (!DamageController.IsDamage)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_WateringPot);
            m_Spine_Knife.AnimationName = "ani1_2";
            // DamageEnd is passed as the callback that runs when the damage sequence finishes.
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }
    void DamageEnd()
    {
        // Clears the attempt: the index goes back to 0 and every slot to -1.
        m_CheckIndex = 0;
        for(int i =0; i < m_Check.Count; i++)
            m_Check[i] = -1;
        m_Spine_Knife.AnimationName = "ani1_1";
    }

    public void Get_Key()
    {
        // Reports step 1 through the base popup's success callback.
        m_SuccessFunc(1);
    }
}
