/*
 * A paper to spray and a five-wheel number lock. Use_Item swaps the first paper for the second
 * when the sprayer is held, and reports step 0. Each wheel touch advances that wheel's digit from
 * 0 to 9 and updates its sprite. SolutionCheck is called separately from the wheels. It joins all
 * five digits, and on a match it hides the cover, shows the item and reports step 1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S20_Popup_9 : UI_Popup_Base
{
    private const string m_Solution = "19528";

    [SerializeField]
    GameObject m_Cover;
    [SerializeField]
    GameObject m_Paper_1;
    [SerializeField]
    GameObject m_Paper_2;
    [SerializeField]
    GameObject m_Item;

    [SerializeField]
    List<Sprite> m_NumImageList = new List<Sprite>();
    [SerializeField]
    List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    /// <summary>
    /// Current digit of each wheel. All are 0 after Start, so the lock reads "00000" at first.
    /// </summary>
    private List<int> m_NumCountList = new List<int>();

    private StringBuilder m_SolutionString = new StringBuilder();

    void Start()
    {
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
        m_NumCountList.Add(0);
    }

    public void Use_Item()
    {
        // The m_Paper_1 check makes this a one-time action, since that paper is hidden on success.
        if (m_Paper_1.activeSelf && Inventory.Shared.IsUsingItem("s10_sprayer_2"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);

            m_Paper_1.SetActive(false);
            m_Paper_2.SetActive(true);
            m_SuccessFunc(0);
        }
    }

    #region Touch_Func
    private void Touch_NumPad(int _index)
    {
        if (m_IsSuccess)
            return;

        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorOpen);

        // Wheels wrap after 9: 9 becomes 10 and is reset to 0. The digit is the sprite index, so
        // m_NumImageList needs ten sprites.
        m_NumCountList[_index]++;
        if (m_NumCountList[_index] > 9)
            m_NumCountList[_index] = 0;

        m_NumList[_index].sprite2D = m_NumImageList[m_NumCountList[_index]];
    }

    public void Touch_NumPad_1()
    {
        Touch_NumPad(0);
    }

    public void Touch_NumPad_2()
    {
        Touch_NumPad(1);
    }

    public void Touch_NumPad_3()
    {
        Touch_NumPad(2);
    }

    public void Touch_NumPad_4()
    {
        Touch_NumPad(3);
    }

    public void Touch_NumPad_5()
    {
        Touch_NumPad(4);
    }
    #endregion // Touch_Func

    public void SolutionCheck()
    {
        if (m_IsSuccess)
            return;

        m_SolutionString.Remove(0, m_SolutionString.Length);
        // Every wheel is appended, so "19528" means wheel 1 shows 1, wheel 2 shows 9, and so on.
        for (int i = 0; i < m_NumCountList.Count; i++)
            m_SolutionString.Append(m_NumCountList[i]);

        if (m_Solution.Equals(m_SolutionString.ToString()))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_29_s19);

            m_Cover.SetActive(false);
            m_Item.SetActive(true);
            m_IsSuccess = true;

            m_SuccessFunc(1);
        }
        else
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
        }
    }
}
