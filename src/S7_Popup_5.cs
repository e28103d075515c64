/*
 * Runs a four-wheel number lock in a popup: each of four buttons steps one wheel through twelve
 * values and redraws its digit sprite, and SolutionCheck compares all four wheels against a fixed
 * code. A correct code swaps m_Cover for m_CoverOn, clears hint 4 and plays a sound.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * S7_Popup_5.cs
 * 스테이지 7 에서 5번 패널
 */

public class S7_Popup_5 : UI_Popup_Base
{
    // #019_20
    [SerializeField] GameObject m_Cover;
    [SerializeField] GameObject m_CoverOn;

    /// <summary>
    /// Indexed by a wheel's value from 0 to 11, so it needs at least twelve sprites.
    /// </summary>
    [SerializeField] List<Sprite> m_NumSpriteList = new List<Sprite>();

    [SerializeField] List<UI2DSprite> m_NumList = new List<UI2DSprite>();
    /// <summary>
    /// Current value of each wheel, one entry per element of m_NumList; it is serialized, so the
    /// starting values come from the inspector.
    /// </summary>
    [SerializeField] List<int> m_SolutionNumList = new List<int>();

    public void Set_Button_1() // #1
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder); // #006_25
        // The value climbs by one and wraps from 11 back to 0 (11 → 12 → 0), and then the sprite
        // at that index is shown.
        this.m_SolutionNumList[0]++;
        if(this.m_SolutionNumList[0] > 11)
            this.m_SolutionNumList[0] = 0;

        this.m_NumList[0].sprite2D = this.m_NumSpriteList[this.m_SolutionNumList[0]];
    }

    public void Set_Button_2() // #2
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder); // #006_25
        this.m_SolutionNumList[1]++;
        if(this.m_SolutionNumList[1] > 11)
            this.m_SolutionNumList[1] = 0;

        this.m_NumList[1].sprite2D = this.m_NumSpriteList[this.m_SolutionNumList[1]];
    }

    public void Set_Button_3() // #3
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder); // #006_25
        this.m_SolutionNumList[2]++;
        if(this.m_SolutionNumList[2] > 11)
            this.m_SolutionNumList[2] = 0;

        this.m_NumList[2].sprite2D = this.m_NumSpriteList[this.m_SolutionNumList[2]];
    }

    public void Set_Button_4() // #4
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder); // #006_25
        this.m_SolutionNumList[3]++;
        if(this.m_SolutionNumList[3] > 11)
            this.m_SolutionNumList[3] = 0;

        this.m_NumList[3].sprite2D = this.m_NumSpriteList[this.m_SolutionNumList[3]];
    }

    public void SolutionCheck()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm); // #006_47
        bool isCheck = true;

        // Stored values are compared after adding one, so the accepted wheels hold 6, 2, 4 and 8
        // and show the sprites at those indices; all four wheels are checked before anything
        // happens.
        if(this.m_SolutionNumList[0] + 1 != 7)
            isCheck = false;
        if(this.m_SolutionNumList[1] + 1 != 3)
            isCheck = false;
        if(this.m_SolutionNumList[2] + 1 != 5)
            isCheck = false;
        if(this.m_SolutionNumList[3] + 1 != 9)
            isCheck = false;

        if(isCheck)
        {
            this.m_Cover.SetActive(false);
            this.m_CoverOn.SetActive(true);
            Hint_Controller.GetInstance().Set_HintClear(4); // #4
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bird); // #006_49
        }
    }
}
