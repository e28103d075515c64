/*
 * Runs a four-digit combination lock. Each of four buttons cycles its digit from 0 to 9 and shows
 * the matching sprite. SolutionCheck joins the digits into a string and compares it with
 * m_Solution. A match swaps the closed cover for the open one, sets m_IsSuccess so later touches
 * are ignored, reports step 0 and clears hint 5.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using COMMON;

public class S17_Popup_6 : UI_Popup_Base
{
	private const string		m_Solution = "4253";

	[SerializeField] GameObject				m_CoverClose;
	[SerializeField] GameObject				m_CoverOpen;
	/// <summary>
	/// Needs ten sprites, indexed by the digit they show.
	/// </summary>
	[SerializeField] List<Sprite>			m_NumImageList = new List<Sprite>();
	[SerializeField] List<UI2DSprite>		m_NumList = new List<UI2DSprite>();

	private List<int>						m_NumCountList = new List<int>();
	private StringBuilder					m_SolutionString = new StringBuilder();

	// Use this for initialization
	void Start ()
	{
		// One counter per digit, in the same order as m_NumList, all starting at 0.
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
		m_NumCountList.Add(0);
	}

	private void Touch_NumPad(int _index)
	{
		if(m_IsSuccess) return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Show_EarthWorm);

		m_NumCountList[_index]++;
		// Pressing at 9 wraps the digit back to 0.
		if(m_NumCountList[_index] > 9) m_NumCountList[_index] = 0;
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

	public void SolutionCheck()
	{	
		// The check sound plays even after the lock is solved, because it comes before the early
		// return.
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);

		if(m_IsSuccess) return;

		// The builder is cleared first so repeated checks don't pile up text; digits 4, 2, 5, 3
		// then build "4253".
		m_SolutionString.Remove(0, m_SolutionString.Length);

		for(int i = 0; i < m_NumCountList.Count; ++i)
		{
			m_SolutionString.Append(m_NumCountList[i]);
		}

		if(m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);

			m_CoverClose.SetActive(false);
			m_CoverOpen.SetActive(true);
			m_IsSuccess = true;

			m_SuccessFunc(0);

			Hint_Controller.GetInstance().Set_HintClear(5);
		}
	}
}
