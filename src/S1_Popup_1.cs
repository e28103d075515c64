/*
 * Runs a popup with a bird that must be fed a worm item. Feeding switches the bird to its eating
 * loop and enables the card's collider, while any other tap plays a hurt reaction through
 * DamageController. A looping bird sound runs while the popup is enabled. It is tracked by its
 * returned index, so it can be stopped on disable or game over and restarted afterwards.
 */
#region NameSpace
using UnityEngine;
using Spine.Unity;
#endregion
public class S1_Popup_1 : UI_Popup_Base
{
    #region 새의 (앵무새) 애니메이션 정보
    public SkeletonAnimation m_Bird;
    #endregion
    #region 새의(앵무새) 충돌 정보
    public BoxCollider2D m_BoxCollider2D;
    #endregion
    #region 카드 충돌 박스 정보
    public BoxCollider2D m_CardBox;
    #endregion
    #region 새에게 지렁이를 줬을 시 카드 충돌 박스 활성화 여부
    private bool m_isDamage;
    #endregion
    #region 사운드매니저 정보
    private SoundManager m_SoundManager;
    #endregion
    #region S1_01 사운드가 루프인 것들의 인덱스
    /// <summary>
    /// A value of -1 means no loop sound has been started yet.
    /// </summary>
    int _SE_Loop_Index = -1;
    #endregion
    #region S1_01 처음이 시작할때
    void Start()
    {
        // When the save already holds the chapter 1 stage 1 secret item, the card object is
        // hidden.
        string _cardData = DataManager.Shard.Load_Data("Chapter_1_Stage_1_GetSecretItem");
        if (_cardData != null)
            m_CardBox.gameObject.SetActive(false);
    }
    #endregion
    #region S1_01 활성화할때 새 루프사운드 실행
    void OnEnable()
    {
        if (m_SoundManager == null)
        {
            m_SoundManager = SoundManager.GetInstance();
        }
        _SE_Loop_Index = m_SoundManager.Play_Stage_SE_Loop(COMMON.eSE_InGame.eSE_S1_Bird);
    }
    #endregion
    #region S1_01 비활성화할때 새 관련 실행 중
    void OnDisable()
    {
        if (_SE_Loop_Index != -1 && m_SoundManager != null)
            m_SoundManager.Play_Stage_SE_LoopEndStop(_SE_Loop_Index);
    }
    #endregion
    #region S1_01 새 관련 루프 사운드 중지
    public void GameOver_SoundOff()
    {
        if (_SE_Loop_Index != -1)
            m_SoundManager.Play_Stage_SE_LoopEndStop(_SE_Loop_Index);
    }
    #endregion
    #region S1_01 승리는 광고 보고 돌아왔을 때 사운드 다시 켜기
    /// <summary>
    /// Relies on m_SoundManager having been cached by OnEnable.
    /// </summary>
    public void GameOver_SoundOn()
    {
        _SE_Loop_Index = m_SoundManager.Play_Stage_SE_Loop(COMMON.eSE_InGame.eSE_S1_Bird);
    }
    #endregion

    #region S1_01버튼

    #region S1_01새 버튼 이벤트(승리 조건)
    public void Select_Bird()
    {
        if (Inventory.Shared.IsUsingItem("s1_worm"))
        {
            Hint_Controller.GetInstance().Set_HintClear(7);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            m_Bird.loop = true;
            m_Bird.AnimationName = "ani_2_3";
            m_BoxCollider2D.enabled = false;
            m_CardBox.enabled = true;
        }
        else if (!m_Bird.AnimationName.Equals("ani_2_3") && !DamageController.IsDamage)
        {
            m_Bird.loop = false;
            m_Bird.AnimationName = "ani_2_2";
            DamageController.GetInstance().Show_DamageType_1(0, new vv_Handler(DamageEnd));
        }
    }

    void DamageEnd()
    {
        m_Bird.loop = true;
        m_Bird.AnimationName = "ani_2_1";
    }
    #endregion
    #region S1_01새가 지렁이 먹는 함수
    /// <summary>
    /// Makes the same state change as a successful feed, without touching the inventory or the
    /// hint.
    /// </summary>
    public void Bird_Eat()
    {
        m_Bird.loop = true;
        m_Bird.AnimationName = "ani_2_3";
        m_BoxCollider2D.enabled = false;
        m_CardBox.enabled = true;
    }
    #endregion
    #endregion
}
