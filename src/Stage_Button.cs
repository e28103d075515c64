using UnityEngine;
using COMMON;

/// <summary>
/// 챕터 지도의 스테이지 버튼: 열린 스테이지를 고르면 상세 페이지를 넘기고, 잠긴 스테이지는 잠금 표시만 한다.
/// </summary>
public class Stage_Button : MonoBehaviour
{
    [SerializeField]
    private int m_StageNum;
    [SerializeField]
    private GameObject m_Lock;
    [SerializeField]
    private Chapter_Detail_Controller m_Chapter_Detail_Controller;

    private bool IsOpen()
    {
        return Common.Shared.m_StageDataList[(Common.Shared.m_SelectChapter - 1) * 10 + m_StageNum - 1].m_IsOpen;
    }

    void Start()
    {
        m_Lock.SetActive(!IsOpen());
    }

    public void Select_Stage()
    {
        if (Common.Shared.m_isPopupAni || !IsOpen())
            return;

        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
        Common.Shared.m_SelectStage = m_StageNum;
        m_Chapter_Detail_Controller.Show_StageDetail();
    }
}
