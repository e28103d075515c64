/*
 * Runs a timing puzzle with four arrows that spin clockwise at different speeds. Each
 * Stop_Button_N locks its arrow if the arrow's z angle lies inside that button's window, then
 * checks whether all four are locked. A miss halts all spinning and starts damage, and DamageEnd
 * resets every arrow to 0 degrees and restarts the spin. When every arrow is locked, the success
 * object appears and the result is reported. Use_GodHand places each arrow inside its window,
 * saves a flag and solves the puzzle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using COMMON;

/// <summary>
/// S2_PuzzlePopup_2 팝업 화살표 방향 맞추기
/// </summary>
public class S2_PuzzlePopup_2 : UI_Popup_Base
{
    /// <summary>
    /// 성공 아이템 오브젝트
    /// </summary>
    [SerializeField]
    private GameObject m_SuccessObj = null;

    /// <summary>
    /// 퍼즐 화살표 리스트
    /// </summary>
    [SerializeField]
    private List<Transform> m_ArrowList = new List<Transform>();

    /// <summary>
    /// 각각 화살표별 성공 체크하기 위한 리스트
    /// </summary>
    private List<bool> m_ArrowSuccessCheckList = new List<bool>();

    /// <summary>
    /// 초기화
    /// </summary>
    private void Awake()
    {
        // One flag per arrow. DamageEnd and SolutionCheck index these by position, so the count
        // must match m_ArrowList.
        m_ArrowSuccessCheckList.Add(false);
        m_ArrowSuccessCheckList.Add(false);
        m_ArrowSuccessCheckList.Add(false);
        m_ArrowSuccessCheckList.Add(false);
    }

    /// <summary>
    /// 화살표 루프 실행
    /// </summary>
    private void OnEnable()
    {
        if (!m_SuccessObj.activeSelf)
        {
            // Stopping any running copy first means reopening never runs two spin loops. Once the
            // success object is shown, the spin is not restarted.
            StopCoroutine("ArrowLoop");
            StartCoroutine("ArrowLoop");
        }
    }

    /// <summary>
    /// 퍼즐 팝업
    /// </summary>
    //===========================================================================
    public override void Show_Popup()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        base.Show_Popup();

        m_IsPuzzlePopup = true;

        if (!m_IsSuccess)
        {
            // Only whether the value is non-null matters. Use_GodHand saves this key, so after it
            // has run, Show_GodHand receives true.
            string loadValue = DataManager.Shard.Load_Data("S2_PuzzlePopup_2_UseGodHand");
            if (loadValue != null)
            {
                RightTop_Menu.GetInstance().Show_GodHand(true);
            }
            else
            {
                RightTop_Menu.GetInstance().Show_GodHand(false);
            }
        }
        else
            RightTop_Menu.GetInstance().Hide_GodHand();
    }

    /// <summary>
    /// 화살표 회전
    /// </summary>
    IEnumerator ArrowLoop()
    {
        while (true)
        {
            yield return null;

            // Speeds are 110, 80, 150 and 200 degrees per second, all negative on z. Locked arrows
            // stay where they stopped.
            if (!m_ArrowSuccessCheckList[0])
                m_ArrowList[0].Rotate(new Vector3(0f, 0f, -1.1f * 100 * Time.deltaTime));

            if (!m_ArrowSuccessCheckList[1])
                m_ArrowList[1].Rotate(new Vector3(0f, 0f, -0.8f * 100 * Time.deltaTime));

            if (!m_ArrowSuccessCheckList[2])
                m_ArrowList[2].Rotate(new Vector3(0f, 0f, -1.5f * 100 * Time.deltaTime));

            if (!m_ArrowSuccessCheckList[3])
                m_ArrowList[3].Rotate(new Vector3(0f, 0f, -2f * 100 * Time.deltaTime));
        }
    }



    //  솔루션 =======================================================================


    /// <summary>
    /// 1 번 화살표 버튼
    /// </summary>
    public void Stop_Button_1()
    {
        // localEulerAngles.z reads back between 0 and 360. Starting from 0 at 110 degrees per
        // second, z drops through 359 almost at once and passes 300 after 60/110 ≈ 0.55 s, so the
        // window is open for about half a second per turn.
        if (m_ArrowList[0].localEulerAngles.z >= 300 && m_ArrowList[0].localEulerAngles.z <= 359)
        {
            m_ArrowSuccessCheckList[0] = true;
            SolutionCheck();
        }
        else
        {
            // A miss halts every arrow, not just this one. Damage starts only when none is already
            // active, and its callback DamageEnd resets the puzzle.
            StopCoroutine("ArrowLoop");

            if (!DamageController.IsDamage)
                DamageController.GetInstance().Show_DamageType_1(3, DamageEnd);
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
    }

    /// <summary>
    /// 2 번 화살표 버튼
    /// </summary>
    public void Stop_Button_2()
    {
        if (m_ArrowList[1].localEulerAngles.z >= 120 && m_ArrowList[1].localEulerAngles.z <= 150)
        {
            m_ArrowSuccessCheckList[1] = true;
            SolutionCheck();
        }
        else
        {
            StopCoroutine("ArrowLoop");

            if (!DamageController.IsDamage)
                DamageController.GetInstance().Show_DamageType_1(3, DamageEnd);
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
    }

    /// <summary>
    /// 3 번 화살표 버튼
    /// </summary>
    public void Stop_Button_3()
    {
        if (m_ArrowList[2].localEulerAngles.z >= 182 && m_ArrowList[2].localEulerAngles.z <= 271)
        {
            m_ArrowSuccessCheckList[2] = true;
            SolutionCheck();
        }
        else
        {
            StopCoroutine("ArrowLoop");

            if (!DamageController.IsDamage)
                DamageController.GetInstance().Show_DamageType_1(3, DamageEnd);
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
    }

    /// <summary>
    /// 4 번 화살표 버튼
    /// </summary>
    public void Stop_Button_4()
    {
        // The window begins at 0.5, so an arrow reset to exactly 0 by DamageEnd does not count. At
        // 200 degrees per second, the arrow spends about 0.29 s between 58 and 0.5.
        if (m_ArrowList[3].localEulerAngles.z >= 0.5f && m_ArrowList[3].localEulerAngles.z <= 58)
        {
            m_ArrowSuccessCheckList[3] = true;
            SolutionCheck();
        }
        else
        {
            StopCoroutine("ArrowLoop");

            if (!DamageController.IsDamage)
                DamageController.GetInstance().Show_DamageType_1(3, DamageEnd);
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
    }

    /// <summary>
    /// 데미지 끝나고 실행될 콜백
    /// </summary>
    void DamageEnd()
    {
        for (int i = 0; i < m_ArrowList.Count; i++)
        {
            // Every arrow returns to 0 and every lock is cleared, so a miss costs all progress
            // made before it.
            m_ArrowList[i].localEulerAngles = new Vector3(0f, 0f, 0f);
            m_ArrowSuccessCheckList[i] = false;
        }

        StartCoroutine("ArrowLoop");
    }

    /// <summary>
    /// 해결 여부
    /// </summary>
    void SolutionCheck()
    {
        bool isSuccess = true;
        for (int i = 0; i < m_ArrowSuccessCheckList.Count; i++)
        {
            if (!m_ArrowSuccessCheckList[i])
            {
                isSuccess = false;
                break;
            }
        }

        // Setting m_IsSuccess makes later Show_Popup calls hide the god hand instead of offering
        // it.
        if (isSuccess)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Success);
            m_SuccessObj.SetActive(true);
            m_SuccessFunc(0);
            m_IsSuccess = true;

            RightTop_Menu.GetInstance().Hide_GodHand();
        }
    }

    /// <summary>
    /// 화살표 쓰윽
    /// </summary>
    public void Use_GodHand()
    {
        Common.Shared.Add_Achivement_12();

        DataManager.Shard.Save_Data("S2_PuzzlePopup_2_UseGodHand", "True");

        // Each angle lies inside its button's window (330 in 300–359, 135 in 120–150, 224 in
        // 182–271, 30 in 0.5–58), so the state matches real stops before SolutionCheck runs.
        m_ArrowList[0].localEulerAngles = new Vector3(0f, 0f, 330f);
        m_ArrowSuccessCheckList[0] = true;

        m_ArrowList[1].localEulerAngles = new Vector3(0f, 0f, 135f);
        m_ArrowSuccessCheckList[1] = true;

        m_ArrowList[2].localEulerAngles = new Vector3(0f, 0f, 224f);
        m_ArrowSuccessCheckList[2] = true;

        m_ArrowList[3].localEulerAngles = new Vector3(0f, 0f, 30f);
        m_ArrowSuccessCheckList[3] = true;

        SolutionCheck();
    }
    //===========================================================================
}
