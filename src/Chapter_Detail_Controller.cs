/*
 * Shows the detail page for one stage in the selected chapter: background image, clear and secret
 * marks, stamina cost and start-button text. Start opens the last stage played in that chapter,
 * read from saved data. Show_StageDetail switches to Common.Shared.m_SelectStage. HideLoop fades
 * the background out, plays a page-turn animation if the stage changed, and after 2 seconds
 * PageChangeEnd refreshes the page and starts ShowLoop to fade back in. Common.Shared.m_isPopupAni
 * blocks new requests while this runs. m_Time carries the fade position between the two loops.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using COMMON;
using Spine.Unity;

public class Chapter_Detail_Controller : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite m_DetailBG;
    [SerializeField]
    private List<Sprite> m_DetailBG_List = new List<Sprite>();
    [SerializeField]
    private GameObject m_Mark_Clear;
    [SerializeField]
    private GameObject m_Mark_Secret;
    [SerializeField]
    private UILabel m_StaminaCount;
    [SerializeField]
    private SkeletonAnimation m_Spine_Page;
    [SerializeField]
    private UILabel m_Text_StartButton;
    /// <summary>
    /// Index across all chapters, with 10 stages per chapter. It is used for both m_DetailBG_List
    /// and m_StageDataList.
    /// </summary>
    private int m_StageIndex = -1;
    private int m_ChangeNextIndex = -1;

    /// <summary>
    /// Fade position from 0 (background opaque) to 1 (transparent). HideLoop raises it and ShowLoop
    /// lowers it.
    /// </summary>
    float m_Time;

    StringBuilder m_Sb = new StringBuilder();
    void Start()
    {
        m_Sb.Remove(0, m_Sb.Length);
        m_Sb.Append("Chapter_");
        m_Sb.Append(Common.Shared.m_SelectChapter);
        m_Sb.Append("_LastPlayIndex");
        string _value = DataManager.Shard.Load_Data(m_Sb.ToString());
        // With no saved value the page opens on the chapter's first stage.
        if (_value == null)
            m_StageIndex = 0;
        else
            m_StageIndex = int.Parse(_value) - 1;
        // The page shown is the selected stage.
        Common.Shared.m_SelectStage = m_StageIndex + 1;
        // For chapter 2 with a saved value of 4: the index becomes 3, m_SelectStage becomes 4, and
        // the index becomes 13.
        m_StageIndex += (Common.Shared.m_SelectChapter - 1) * 10;

        m_DetailBG.gameObject.SetActive(true);
        m_DetailBG.sprite2D = m_DetailBG_List[m_StageIndex];
        st_StageData _stageData = Common.Shared.m_StageDataList[m_StageIndex];
        m_Mark_Clear.SetActive(_stageData.m_IsClear);
        m_Mark_Secret.SetActive(_stageData.m_IsGetSecret);
        m_StaminaCount.text = Common.Shared.m_StageDataList[m_StageIndex].m_Stamina.ToString();
        m_Text_StartButton.text = XmlManager.instance.LoadAskPopupDataByIndex(18);
    }
    /// <summary>
    /// The target index is assigned after StartCoroutine. This works because HideLoop yields before
    /// anything else, so the index is set before HideLoop reads it.
    /// </summary>
    public void Show_StageDetail()
    {
        if (Common.Shared.m_isPopupAni)
            return;
        // The flag stays set until ShowLoop ends.
        Common.Shared.m_isPopupAni = true;
        StartCoroutine("HideLoop");
        m_ChangeNextIndex = (Common.Shared.m_SelectChapter - 1) * 10 + Common.Shared.m_SelectStage - 1;
    }
    /// <summary>
    /// Run through Invoke 2 seconds after the page turn starts. It draws the new stage before
    /// fading back in.
    /// </summary>
    void PageChangeEnd()
    {
        m_DetailBG.sprite2D = m_DetailBG_List[m_StageIndex];
        st_StageData _stageData = Common.Shared.m_StageDataList[m_StageIndex];
        m_Mark_Clear.SetActive(_stageData.m_IsClear);
        m_Mark_Secret.SetActive(_stageData.m_IsGetSecret);
        m_StaminaCount.text = _stageData.m_Stamina.ToString();
        StartCoroutine("ShowLoop");
    }
    IEnumerator ShowLoop()
    {
        while(true)
        {
            yield return null;
            m_DetailBG.color = Color.Lerp(new Color(1f,1f,1f, 1f), new Color(1f, 1f, 1f, 0f), m_Time);
            // At speed 2, the fade from 1 back to 0 takes about half a second.
            m_Time -= Time.deltaTime * 2f;
            if (m_Time < 0f)
            {
                m_Time = 0;
                m_DetailBG.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_Time);
                break;
            }
        }
        // Clears the flag Show_StageDetail set, which ends the whole transition.
        Common.Shared.m_isPopupAni = false;
    }
    IEnumerator HideLoop()
    {
        while (true)
        {
            yield return null;
            m_DetailBG.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_Time);
            m_Time += Time.deltaTime * 2f;
            if (m_Time > 1f)
            {
                m_Time = 1;
                m_DetailBG.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_Time);
                break;
            }
        }
        // If the target is the stage already shown, the page turns nothing and just fades back in.
        if(m_StageIndex != m_ChangeNextIndex)
        {
            SoundManager.GetInstance().Play_Common_SE(eSE.eSE_PageSound_s230);
            // "ani_3" plays when moving to a later stage and "ani_4" when moving to an earlier
            // one.
            if (m_StageIndex < m_ChangeNextIndex)
            {
                m_Spine_Page.gameObject.SetActive(true);
                m_Spine_Page.state.SetAnimation(0, "ani_3", false);
            }
            else
            {
                m_Spine_Page.gameObject.SetActive(true);
                m_Spine_Page.state.SetAnimation(0, "ani_4", false);
            }
            m_StageIndex = m_ChangeNextIndex;
            Invoke("PageChangeEnd", 2f);
        }
        else
        {
            StartCoroutine("ShowLoop");
        }
    }
}
