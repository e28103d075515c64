/*
 * Runs a two-stage wardrobe puzzle popup. First comes a four-digit lock: each of four pads cycles
 * its digit from 0 to 9 and updates its sprite, and Use_Lock compares the digits with m_Solution.
 * On success End_Ani hides the number pad, shows the keyhole puzzle and swaps the background.
 * Use_KeyLock then opens once every pendant slot holds a sprite. The shared m_isPopupAni flag is
 * raised during each check and cleared after its animation, which blocks repeat taps and the pause
 * popup meanwhile, and progress is reported through m_SuccessFunc with 0, 1 or 2.
 */
#region NameSpace
using System.Collections.Generic;
using System.Text;
using UnityEngine;
#endregion

public class S1_PuzzlePopup_1 : UI_Popup_Base
{
    #region 자물쇠 해결할 숫자
    private const string m_Solution = "2475";
    #endregion
    #region S1_01 퍼즐 팝업의 자물쇠 애니메이션 정보
    public Animator m_LockAni;
    #endregion
    #region S1_01 퍼즐 팝업의 배경 정보
    public UI2DSprite m_BG;
    #endregion
    #region S1_01 열쇠구멍을 활성화할 때 사용할 배경이미지
    public Sprite m_KeyLockBG_Sprite;
    #endregion
    #region S1_01 퍼즐 팝업의 숫자 패드 정보
    public GameObject m_NumLockObj;
    #endregion
    #region S1_01 퍼즐 팝업의 열쇠구멍 퍼즐 오브젝트 정보
    public GameObject m_KeyLockObj;
    #endregion
    #region S1_01 열쇠구멍 퍼즐 Open/Lock시 사용할 애니메이션 정보 
    public Animator m_KeyLockAni;
    #endregion
    #region S1_01 열쇠구멍의 잠금장치 오브젝트
    public GameObject m_KeyLockCover;
    #endregion
    #region S1_01 열쇠구멍의 열림장치 오브젝트
    public GameObject m_KeyLockOpen;
    #endregion
    #region 열쇠구멍 열림 장치 활성화 여부
    /// <summary>
    /// Set on a correct code and never cleared here, so End_Ani takes the success path from then
    /// on.
    /// </summary>
    bool m_isKeyLock;
    #endregion
    #region S1_01 사운드 매니저 정보
    private SoundManager m_SoundManager;
    #endregion
    #region S1_01 공통 사항 정보
    private COMMON.Common m_Common;
    #endregion
    #region S1_01 변경될 숫자 
    public List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    #endregion
    #region S1_01 각 숫자(0~9) 이미지 정보
    public List<Sprite> m_NumImageList = new List<Sprite>();
    #endregion
    #region S1_01 각 숫자의 인덱스 정보
    /// <summary>
    /// Holds one digit per pad, 0 to 9, used both as the index into m_NumImageList and as the
    /// character appended to the code string.
    /// </summary>
    List<int> m_NumCountList = new List<int>();
    #endregion
    #region S1_01 숫자로 정답을 만들기 위한 데이터타입 변경 스트링 빌더
    StringBuilder m_SolutionString = new StringBuilder();
    #endregion
    #region S1_01 열쇠구멍 퍼즐에 펜던트가 들어갔는지 확인하기 배열
    public List<UI2DSprite> m_KeyLock_PendantList = new List<UI2DSprite>();
    #endregion
    #region S1_01 초기화
    void Start()
    {
        if (m_SoundManager == null)
        {
            m_SoundManager = SoundManager.GetInstance();
        }

        if (m_Common == null)
        {
            m_Common = COMMON.Common.Shared;
        }
        // Four counters, matching the four pads; m_NumList needs at least four entries.
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }
    #endregion
    #region S1_01 팝업 활성화할 때 자물쇠 퍼즐 숫자 0으로 초기화
    /// <summary>
    /// On first activation Unity runs OnEnable before Start, so the counter list is still empty and
    /// this loop does nothing; on later activations all digits and their sprites return to 0.
    /// </summary>
    void OnEnable()
    {
        m_SolutionString.Remove(0, m_SolutionString.Length);
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            m_NumCountList[i] = 0;
            m_NumList[i].sprite2D = m_NumImageList[m_NumCountList[i]];
        }
    }
    #endregion
    #region S1_01퍼즐 버튼
    #region S1_01 첫번째 숫자 패드 터치 이벤트
    public void Touch_NumPad_1()
    {
        m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
        // Digits wrap, so a tap on 9 gives 0. The other three pads do the same on their own
        // counter.
        m_NumCountList[0]++;
        if (m_NumCountList[0] > 9)
        {
            m_NumCountList[0] = 0;
        }

        m_NumList[0].sprite2D = m_NumImageList[m_NumCountList[0]];

    }
    #endregion
    #region S1_01 두번째 숫자 패드 터치 이벤트
    public void Touch_NumPad_2()
    {
        m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
        m_NumCountList[1]++;
        if (m_NumCountList[1] > 9)
        {
            m_NumCountList[1] = 0;
        }
        m_NumList[1].sprite2D = m_NumImageList[m_NumCountList[1]];
    }
    #endregion
    #region S1_01 세번째 숫자 패드 터치 이벤틑
    public void Touch_NumPad_3()
    {
        m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
        m_NumCountList[2]++;
        if (m_NumCountList[2] > 9)
        {
            m_NumCountList[2] = 0;
        }
        m_NumList[2].sprite2D = m_NumImageList[m_NumCountList[2]];
    }
    #endregion
    #region S1_01 네번째 숫자 패드 터치 이벤트
    public void Touch_NumPad_4()
    {
        m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
        m_NumCountList[3]++;
        if (m_NumCountList[3] > 9)
        {
            m_NumCountList[3] = 0;
        }

        m_NumList[3].sprite2D = m_NumImageList[m_NumCountList[3]];
    }
    #endregion
    #region S1_01 자물쇠 사용 함수
    public void Use_Lock()
    {
        // Refuses a check while another animation holds the flag; End_Ani clears it 1.5 s after
        // success or 0.5 s after failure.
        if (m_Common.m_isPopupAni)
            return;
        m_Common.m_isPopupAni = true;

        m_SolutionString.Remove(0, m_SolutionString.Length);
        // Builds the entered code in pad order, so digits 1, 0, 3 and 9 form 1039 for the string
        // comparison.
        for (int i = 0; i < m_NumCountList.Count; i++)
        {
            m_SolutionString.Append(m_NumCountList[i]);
        }
        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
            m_LockAni.SetTrigger("Success");
            Invoke("End_Ani", 1.5f);
            m_isKeyLock = true;
        }
        else
        {
            m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
            m_LockAni.SetTrigger("Fail");
            Invoke("End_Ani", .5f);
        }
    }
    #endregion
    #region S1_01 자물쇠 애니메이션이 끝난 후 발동할 이벤트
    /// <summary>
    /// Called by name from Use_Lock, so its name must stay End_Ani. On success it reports step 0,
    /// clears hint 1 and replaces the number pad with the keyhole puzzle.
    /// </summary>
    public void End_Ani()
    {
        if (m_isKeyLock)
        {
            m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
            m_SuccessFunc.Invoke(0);
            Hint_Controller.GetInstance().Set_HintClear(1);    //첫번째
            m_NumLockObj.SetActive(false);
            m_KeyLockObj.SetActive(true);
            Set_KeyLockPopup();
        }
        m_Common.m_isPopupAni = false;
    }
    #endregion
    #region S1_01 옷장 내부의 자물쇠 퍼즐 팝업으로 변경해주기
    public void Set_KeyLockPopup()
    {
        m_BG.sprite2D = m_KeyLockBG_Sprite;
    }
    #endregion
    #region S1_01 옷장 내부의 자물쇠 퍼즐을 해결하는 함수
    public void Use_KeyLock()
    {
        if (m_Common.m_isPopupAni)
            return;
        m_Common.m_isPopupAni = true;
        // _isPendant becomes true as soon as any slot has no sprite, and that means failure; with
        // every slot filled, or with an empty list, the lock opens.
        bool _isPendant = false;
        for (int i = 0; i < m_KeyLock_PendantList.Count; i++)
        {
            if (m_KeyLock_PendantList[i].sprite2D == null)
            {
                _isPendant = true;
                break;
            }
        }

        if (!_isPendant)   //팝업의 펜던트 3개가 모두 들어갔는지 확인하는 부분
        {
            m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);
            // On success the flag is cleared at once, because no delayed call follows.
            m_Common.m_isPopupAni = false;
            Hint_Controller.GetInstance().Set_HintClear(2);    //두번째
            m_KeyLockCover.SetActive(false);
            m_KeyLockOpen.SetActive(true);
            m_SuccessFunc.Invoke(2);
        }
        else
        {
            m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
            m_KeyLockAni.SetTrigger("Fail");
            // Invoked by name; the flag stays raised for the 0.5 s fail animation.
            Invoke("End_KenLockFailAni", .5f);
        }
    }
    #endregion
    #region S1_01 옷장 내부 자물쇠 퍼즐에 fail이 실패한 후 불러올 이벤트
    void End_KenLockFailAni()
    {
        m_Common.m_isPopupAni = false;
    }
    #endregion
    #region S1_01 옷장 내부 펜던트 2 PuzzlePopup에 넣는 함수 (SuccessFunc(0,1,2)를 분리하기위해 만듬)
    /// <summary>
    /// Reports step 1 through m_SuccessFunc; steps 0 and 2 come from End_Ani and Use_KeyLock.
    /// </summary>
    public void Set_Pandent2()
    {
        m_SuccessFunc.Invoke(1);
    }
    #endregion
    #endregion
}
