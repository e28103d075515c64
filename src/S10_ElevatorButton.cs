/*
 * Moves the scene to the floor this button stands for through a timed door sequence. IsCanFind
 * refuses while the shared m_isPopupAni flag is set or while the target floor's background is
 * already active. Otherwise it takes the flag, lights the button and hides every door. It then
 * picks a transition animation from the current and target floors and schedules RoomChange and
 * DoorAniEnd. DoorAniEnd chains to DoorOpenAniEnd, which shows the target door and releases the
 * flag, so touches stay blocked for the whole trip.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class S10_ElevatorButton : Obj_ExistHidedItem
{
	/// <summary>
	/// Floor this button targets, used as an index into both m_DoorBGList and m_DoorList; only 0, 1
	/// and 2 act, and any other value makes IsCanFind return true without changing anything.
	/// </summary>
	[SerializeField]
	private int m_FloorIndex;

	[SerializeField]
	private SkeletonAnimation m_SpineDoor;

	[SerializeField]
	private GameObject m_ButtonOn;

	[SerializeField]
	private List<GameObject> m_DoorList = new List<GameObject>();

	/// <summary>
	/// Per-floor backgrounds in floor order 0 to 2; whichever one is active is taken as the current
	/// floor, and RoomChange keeps exactly one of them active.
	/// </summary>
	[SerializeField]
	private List<GameObject> m_DoorBGList = new List<GameObject>();

	protected override bool IsCanFind()
	{

		if(COMMON.Common.Shared.m_isPopupAni)
		{
			return false;
		}
		// 2층 버튼이라면
		else if(m_FloorIndex == 2)
		{
			// 지금 있는 층이면
			if(m_DoorBGList[2].activeSelf)
			{
				return false;
			}
			COMMON.Common.Shared.m_isPopupAni = true;
			m_ButtonOn.SetActive(true);
			// 문 끄기
			for(int i = 0; i < m_DoorList.Count; i++)
			{
				m_DoorList[i].SetActive(false);
			}

			// 현재 지하일 때
			if(m_DoorBGList[0].activeSelf)
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);

				// 문 닫는 애니메이션
				m_SpineDoor.AnimationName = "ani_1_b1_f2";
				// Trips spanning two floors (0 to 2 or 2 to 0) use 1.5 s and 3 s, while one-floor
				// trips use 1 s and 2 s, so in both cases the background swaps halfway through the
				// closing animation.
				Invoke("RoomChange", 1.5f);
				Invoke("DoorAniEnd", 3f);
			}
			// 현재 1층일 때
			else if(m_DoorBGList[1].activeSelf)
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

				// 문 닫는 애니메이션
				m_SpineDoor.AnimationName = "ani_1_f1_f2";
				Invoke("RoomChange", 1f);
				Invoke("DoorAniEnd", 2f);
			}
		}
		// 1층 버튼이라면
		else if(m_FloorIndex == 1)
		{
			// 지금 있는 층이면
			if(m_DoorBGList[1].activeSelf)
			{
				return false;
			}
			COMMON.Common.Shared.m_isPopupAni = true;
			m_ButtonOn.SetActive(true);
			// 문 끄기
			for(int i = 0; i < m_DoorList.Count; i++)
			{
				m_DoorList[i].SetActive(false);
			}

			// 현재 지하일 때
			if(m_DoorBGList[0].activeSelf)
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

				// 문 닫는 애니메이션
				m_SpineDoor.AnimationName = "ani_1_b1_f1";
				Invoke("RoomChange", 1f);
				Invoke("DoorAniEnd", 2f);
			}
			// 현재 2층일 때
			else if(m_DoorBGList[2].activeSelf)
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

				// 문 닫는 애니메이션
				m_SpineDoor.AnimationName = "ani_1_f2_f1";
				Invoke("RoomChange", 1f);
				Invoke("DoorAniEnd", 2f);
			}
		}
		// 지하 버튼이라면
		else if(m_FloorIndex == 0)
		{
			// 지금 있는 층이면
			if(m_DoorBGList[0].activeSelf)
			{
				return false;
			}
			COMMON.Common.Shared.m_isPopupAni = true;
			m_ButtonOn.SetActive(true);
			// 문 끄기
			for(int i = 0; i < m_DoorList.Count; i++)
			{
				m_DoorList[i].SetActive(false);
			}

			// 현재 1층일 때
			if(m_DoorBGList[1].activeSelf)
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

				// 문 닫는 애니메이션
				m_SpineDoor.AnimationName = "ani_1_f1_b1";
				Invoke("RoomChange", 1f);
				Invoke("DoorAniEnd", 2f);
			}
			// 현재 2층일 때
			else if(m_DoorBGList[2].activeSelf)
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);

				// 문 닫는 애니메이션
				m_SpineDoor.AnimationName = "ani_1_f2_b1";
				Invoke("RoomChange", 1.5f);
				Invoke("DoorAniEnd", 3f);
			}
		}
		return true;
	}

	private void RoomChange()
	{
		for(int i = 0; i < m_DoorBGList.Count; i++)
		{
			m_DoorBGList[i].SetActive(false);
		}
		// 2층일 때
		if(m_FloorIndex == 2)
		{
			m_DoorBGList[2].SetActive(true);
		}
		else if(m_FloorIndex == 1)
		{
			m_DoorBGList[1].SetActive(true);
		}
		else if(m_FloorIndex == 0)
		{
			m_DoorBGList[0].SetActive(true);
		}
	}

	private void DoorAniEnd()
	{
		// 문 열어주는 스파인
		m_SpineDoor.AnimationName = "ani_1_open";
		m_ButtonOn.SetActive(false);
		// Invoke finds methods by name string, so renaming a scheduled method breaks the chain
		// without a compile error; the trip ends 1 s after DoorAniEnd, e.g. 4 s in all for a
		// two-floor trip.
		Invoke("DoorOpenAniEnd", 1f);
	}

	private void DoorOpenAniEnd()
	{
		m_SpineDoor.AnimationName = "ani_1_stop";
		// 2층일 때
		if(m_FloorIndex == 2)
		{
			m_DoorList[2].SetActive(true);
		}
		else if(m_FloorIndex == 1)
		{
			m_DoorList[1].SetActive(true);
		}
		else if(m_FloorIndex == 0)
		{
			m_DoorList[0].SetActive(true);
		}

		COMMON.Common.Shared.m_isPopupAni = false;
	}

	public override void Find()
	{
		if (IsCanFind())
		{

		}
	}

}
