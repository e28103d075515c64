/*
 * Popup that lists the achievement rows and opens the platform achievement and leaderboard
 * screens. Show_Popup creates the rows once and registers the popup with AndroidButton_Manager;
 * Popup_Close pops that state. A banner ad is shown while the popup is enabled and hidden when it
 * is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class Achivements_Popup : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_AchivementObject;
    [SerializeField]
    private Transform m_UICenter;
    /// <summary>
    /// Number of rows built. Rows are numbered 1 to 14, which matches the 1-based index
    /// AchivementsBar expects.
    /// </summary>
    private int m_MaxCount = 14;
    List<AchivementsBar> m_AchivementsBarList = new List<AchivementsBar>();
    private void OnEnable()
    {
        AdsManager.GetInstance().ShowBanner();
    }
    private void OnDisable()
    {
        AdsManager.GetInstance().HideBanner();
    }
    public override void Show_Popup()
    {
        if (Common.Shared.m_isPopupAni)
            return;

        if (m_PopupAni == null)
            m_PopupAni = GetComponent<Animator>();
        gameObject.SetActive(true);
        // Rows are built only on the first show. Later shows reuse them, and each row refreshes
        // itself in its own OnEnable.
        if(m_AchivementsBarList.Count == 0)
        {
            for(int i =1; i <=m_MaxCount; i++)
            {
                GameObject _go = Instantiate(m_AchivementObject, m_UICenter);
                AchivementsBar _achivementsBar = _go.GetComponent<AchivementsBar>();
                m_AchivementsBarList.Add(_achivementsBar);
                _achivementsBar.Set_AchivementsBar(i);
                // Rows are spaced 125 units apart downward: row 1 sits at y 56, row 2 at -69 and
                // row 14 at -1569.
                _go.transform.localPosition = new Vector3(0, 56 - 125 * (i - 1), 0);
            }
        }
        // Pushed here and popped in Popup_Close, so the two calls must stay paired.
        AndroidButton_Manager.GetInstance().PushState(this.gameObject);
    }
    public void Show_Achivements()
    {
        GameCenterManager.GetInstance().Show_Achivement();
    }
    public void Show_LeaderBoard()
    {
        GameCenterManager.GetInstance().Show_LeaderBoard();
    }
    public void Popup_Close()
    {
        AndroidButton_Manager.GetInstance().PopState();
    }
}
