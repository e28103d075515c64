/*
 * Drives a cover held by two screws, with a four-digit keypad behind it. Each screw comes out when
 * it is touched while "s1_coin" is in use. Once both screws are out, the cover's collider is
 * enabled so that Set_CoverOpen can reveal the keypad. Keypad presses fill up to four digit slots,
 * Del clears the last one, and Enter compares the digits with m_Solution. A wrong code empties the
 * slots and runs ErrorLoop to fade an error image. During the fade, Common.Shared.m_isPopupAni
 * blocks all keypad input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using COMMON;

public class S11_Popup_9 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Screw_1;
    [SerializeField] private GameObject m_Screw_2;
    [SerializeField] private Collider2D m_Cover;

    [SerializeField] private List<UI2DSprite> m_NumList = new List<UI2DSprite>();                // 0~3 , 리스트에 UI 숫자 4개

    /// <summary>
    /// Next free slot, from 0 to 4. A value of 4 means all four slots are filled.
    /// </summary>
    private int m_NumListIndex = 0;                       // 눌러진 숫자 인덱스

    [SerializeField] private List<Sprite> m_NumImageList = new List<Sprite>();                // 0~9 , 숫자 이미지 0~9까지
    /// <summary>
    /// Start gives this list four entries, so it must run before any keypad input reaches Set_Num.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();         // 리스트에 숫자 들어갈곳 -1로 채움
    private StringBuilder m_SolutionString = new StringBuilder();
    private const string m_Solution = "1983";

    [SerializeField] private GameObject m_NumObj;                 // 숫자리스트 있는 컨테이너
    [SerializeField] private GameObject m_ScreenNum;
    [SerializeField] private UI2DSprite m_ScreenError;
    [SerializeField] private GameObject m_ScreenOpen;
    [SerializeField] private AnimationCurve m_AnimationCurve;

    private float m_ErrorTime = 1.66f;
    private float m_ErrorTimer;

    void Start()
    {
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
        m_NumCountList.Add(-1);
    }

    public void Set_Screw_1()
    {
        // The coin is not removed from the inventory here, so the same item stays in use for the
        // second screw.
        if (m_Screw_1.activeSelf && Inventory.Shared.IsUsingItem("s1_coin"))
        {
			SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_Use_WateringPot);

            TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);

            m_Screw_1.SetActive(false);
            Set_CoverCheck();
        }
    }

    public void Set_Screw_2()
    {
        if (m_Screw_2.activeSelf && Inventory.Shared.IsUsingItem("s1_coin"))
        {
			SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_Use_WateringPot);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Screw_2.SetActive(false);
            Set_CoverCheck();
        }
    }

    private void Set_CoverCheck()
    {
        if (!m_Screw_1.activeSelf && !m_Screw_2.activeSelf)
        {
			Hint_Controller.GetInstance ().Set_HintClear (4);

            m_SuccessFunc.Invoke(0);    // 순서 영상 끝
            m_Cover.enabled = true;
        }
    }

    public void Set_CoverOpen()
    {
		SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_Use_Lazor);

        m_Cover.gameObject.SetActive(false);
        m_NumObj.SetActive(true);
        m_ScreenNum.SetActive(true);
        m_SuccessFunc.Invoke(1);
    }

    // _index, 입력된 숫자
    private void Set_Num(int _index)
    {
		// The sound plays before the guard. A press still clicks while the open screen or an
		// animation is showing, but no digit is entered.
		SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_Show_EarthWorm);

        if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni)
            return;

        // A digit is taken only while a slot is free. With slots 0 to 3 filled, m_NumListIndex is
        // 4, so 4 + 1 <= 4 fails and a fifth press is ignored.
        if (m_NumListIndex + 1 <= 4)
        {
            m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
			m_NumList [m_NumListIndex].gameObject.SetActive (true);
            m_NumCountList[m_NumListIndex] = _index;

            m_NumListIndex++;
        }
    }

    public void Touch_NumPad_1()
    {
        Set_Num(1);
    }

    public void Touch_NumPad_2()
    {
        Set_Num(2);
    }

    public void Touch_NumPad_3()
    {
        Set_Num(3);
    }

    public void Touch_NumPad_4()
    {
        Set_Num(4);
    }

    public void Touch_NumPad_5()
    {
        Set_Num(5);
    }

    public void Touch_NumPad_6()
    {
        Set_Num(6);
    }

    public void Touch_NumPad_7()
    {
        Set_Num(7);
    }

    public void Touch_NumPad_8()
    {
        Set_Num(8);
    }

    public void Touch_NumPad_9()
    {
        Set_Num(9);
    }

    public void Touch_NumPad_0()
    {
        Set_Num(0);
    }

    public void Touch_NumPad_Del()
    {
		SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_Show_EarthWorm);

        if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni)
            return;

        // Does nothing when no digit has been entered. Otherwise it steps back one slot and marks
        // that slot empty.
        if (m_NumListIndex - 1 >= 0)
        {
            m_NumListIndex--;
			m_NumList [m_NumListIndex].gameObject.SetActive (false);
            m_NumCountList[m_NumListIndex] = -1;
        }
    }

    public void Touch_NumPad_Enter()
    {
		SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_Show_EarthWorm);
        SolutionCheck();
    }

    public void SolutionCheck()
    {
        if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni)
            return;

        m_SolutionString.Remove(0, m_SolutionString.Length);

        // Empty slots (-1) are skipped. Entering 1, 9, 8 therefore builds "198", which cannot
        // equal the four-character m_Solution.
        for (int a = 0; a < m_NumCountList.Count; ++a)
        {
            if (m_NumCountList[a] >= 0)
            {
                m_SolutionString.Append(m_NumCountList[a]);
            }
        }

        // Raised before the comparison so that input is blocked. The success branch lowers it at
        // once; the failure branch leaves it raised until ErrorLoop ends.
        Common.Shared.m_isPopupAni = true;

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
			SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_DoorLock);

            m_ScreenNum.SetActive(false);
            m_ScreenOpen.SetActive(true);
            m_SuccessFunc.Invoke(2);

			Hint_Controller.GetInstance ().Set_HintClear (5);
            Common.Shared.m_isPopupAni = false;
        }
        else
        {
			SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_Bird);
            m_ScreenError.gameObject.SetActive(true);
            // The coroutine is started by its name as a string, so renaming ErrorLoop means this
            // call no longer finds it.
            StartCoroutine("ErrorLoop");
        }
    }

    private IEnumerator ErrorLoop()
    {
        // Empties every slot and resets the input position, so the next attempt starts again at
        // the first slot.
        for (int i = 0; i < m_NumList.Count; ++i)
        {
			m_NumList [i].gameObject.SetActive (false);
            m_NumCountList[i] = -1;
            m_NumListIndex = 0;
        }

        while (m_ErrorTimer <= m_ErrorTime)
        {
            yield return null;

            // The first colour is set only after one frame has passed. With a linear
            // m_AnimationCurve, at 0.83 s of the 1.66 s the alpha is 0.5.
            m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

            m_ErrorTimer += Time.deltaTime;
        }
        m_ErrorTime = 1.66f;
        m_ErrorTimer = 0;

        m_ScreenError.gameObject.SetActive(false);
        Common.Shared.m_isPopupAni = false;
    }
}
