/*
 * Runs a button-sequence puzzle that fills a row of LEDs: right, left, up, down in that order
 * lights three more LEDs, any out-of-order press turns one off, and Update turns one off every two
 * seconds. m_ButtonCount is the step reached in the current sequence and m_LedCurCount is how many
 * LEDs are lit; the four handlers, Success_Add_Led and Update all share them. Reaching
 * m_LedMaxCount solves it, disables the buttons and stops the drain.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// S19_Popup_4. 서랍 수전
/// </summary>
public class S19_Popup_4 : UI_Popup_Base
{
	[SerializeField]
	private List<GameObject>	m_Led_List					= new List<GameObject>();	//LED 리스트
	[SerializeField]
	private List<Collider2D>	m_Button_Collider_List		= new List<Collider2D>();	//버튼

	private int					m_LedCurCount;
	private int					m_ButtonCount;
	/// <summary>
	/// Lit count that solves the puzzle, so m_Led_List needs at least this many entries; at three
	/// per sequence, ten sequences give 30 and the eleventh lights the 31st and stops.
	/// </summary>
	private int					m_LedMaxCount				= 31;
	private float				m_Time;

	public void Set_Button_Right()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
		if (m_ButtonCount == 0)	//오른쪽 버튼 먼저 눌렀을 경우
			m_ButtonCount++;
		else {
			// A right press out of order still counts as the first step, so the sequence restarts
			// at 1 rather than 0, but it still costs one LED.
			m_ButtonCount = 1;
			if (m_LedCurCount > 0)
			{
				m_LedCurCount--;
				m_Led_List[m_LedCurCount].SetActive(false);
			}
		}
	}

	public void Set_Button_Left()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
		if (m_ButtonCount == 1) //왼쪽 버튼을 먼저 누른 유저(2번째)
			m_ButtonCount++;
		else
		{
			m_ButtonCount = 0;
			if (m_LedCurCount > 0)
			{
				m_LedCurCount--;
				m_Led_List[m_LedCurCount].SetActive(false);
			}
		}
	}

	public void Set_Button_Up()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
		if (m_ButtonCount == 2) //위쪽 버튼을 먼저 누른 유저(3번째 누를 때)
			m_ButtonCount++;
		else
		{
			m_ButtonCount = 0;
			if (m_LedCurCount > 0)
			{
				m_LedCurCount--;
				m_Led_List[m_LedCurCount].SetActive(false);
			}
		}
	}

	public void Set_Button_Down()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);
		if (m_ButtonCount == 3)
		{
			m_ButtonCount++;
			Success_Add_Led();
		}
		else
		{
			m_ButtonCount = 0;
			if (m_LedCurCount > 0)
			{
				m_LedCurCount--;
				m_Led_List[m_LedCurCount].SetActive(false);
			}
		}
	}

	/// <summary>
	/// 버튼 4개가 맞을 때 증가
	/// </summary>
	private void Success_Add_Led()
	{
		m_ButtonCount = 0;
		// Lights up to three LEDs and breaks as soon as the maximum is reached, so the index stays
		// below m_LedMaxCount.
		for (int ii = 0; ii < 3; ii++)
		{
			m_Led_List[m_LedCurCount].SetActive(true);
			m_LedCurCount++;

			if (m_LedCurCount >= m_LedMaxCount)
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);
				m_IsSuccess = true;
				for (int jj = 0; jj < m_Button_Collider_List.Count; jj++)
					m_Button_Collider_List[jj].enabled = false;
				m_SuccessFunc(0);
				Hint_Controller.GetInstance().Set_HintClear(4);
				break;
			}
		}
	}

	/// <summary>
	/// 숫자 1씩 감소
	/// </summary>
	private void Update()
	{
		if (m_IsSuccess)
			return;

		m_Time += 1F * Time.deltaTime;

		// Drains one LED per two seconds of frame time while the puzzle is unsolved.
		if (m_Time >= 2F)
		{
			if (m_LedCurCount > 0)
			{
				m_LedCurCount--;
				m_Led_List[m_LedCurCount].SetActive(false);
			}
			m_Time = 0F;
		}
	}

	public override void Set_Gimic(int _index = 0)
	{
		if (m_IsSuccess)
			return;

		if (_index == 0)
		{
			for (int ii = 0; ii < m_Button_Collider_List.Count; ii++)
				m_Button_Collider_List[ii].gameObject.SetActive(true);
		}
	}
}
