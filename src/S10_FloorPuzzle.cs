/*
 * Checks a six-press button sequence against a fixed answer. Set_Index records each press in order
 * and, on the sixth, compares the whole sequence, plays a success or failure animation on
 * m_SubDoor and resets for the next attempt. The shared m_isPopupAni flag is held while either
 * animation runs.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class S10_FloorPuzzle : MonoBehaviour
{
	[SerializeField]
	private SkeletonAnimation m_SubDoor;

	[SerializeField]
	private Collider2D m_Pandent;

	private int m_SolutionIndex = 0;

	[SerializeField]
	private List<Collider2D> m_ButtonColliderList = new List<Collider2D>();

	private List<int> m_Solution = new List<int>();
	private List<int> m_SolutionCheck = new List<int>();

	private void Start()
	{
		m_Solution.Add(2);
		m_Solution.Add(3);
		m_Solution.Add(1);
		m_Solution.Add(2);
		m_Solution.Add(0);
		m_Solution.Add(3);

		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
	}

	public void Set_Index(int _index)
	{
		// Writes into slots that Start pre-filled with zeros, so Start must have run first;
		// presses are judged only as a group, e.g. a wrong first press is not reported until the
		// sixth.
		m_SolutionCheck[m_SolutionIndex] = _index;
		m_SolutionIndex++;
		if(m_SolutionIndex == 6)
		{
			bool isAnswer = true;
			for(int i = 0; i < 6; i++)
			{
				if(m_Solution[i] != m_SolutionCheck[i])
				{
					isAnswer = false;
					break;
				}
			}
			if(isAnswer)
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);
				COMMON.Common.Shared.m_isPopupAni = true;
				m_SubDoor.AnimationName = "ani_2_3";
				// Success enables the m_Pandent collider and disables every button collider, so
				// the puzzle takes no further input.
				m_Pandent.enabled = true;
				for(int i = 0; i < m_ButtonColliderList.Count; i++)
				{
					m_ButtonColliderList[i].enabled = false;
				}

				// 힌트 클리어
				Hint_Controller.GetInstance().Set_HintClear(4);

				Invoke("SuccessAniEnd", 0.333f);
			}
			else
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);
				COMMON.Common.Shared.m_isPopupAni = true;
				m_SubDoor.AnimationName = "ani_2_2";

				Invoke("FeilAniEnd", 0.667f);
			}
			m_SolutionIndex = 0;
		}
	}

	private void FeilAniEnd()
	{
		m_SubDoor.AnimationName = "ani_2_1";
		COMMON.Common.Shared.m_isPopupAni = false;
	}

	private void SuccessAniEnd()
	{
		COMMON.Common.Shared.m_isPopupAni = false;
	}
}
