/*
 * Combines a four-slot pendant puzzle with a lever that is dragged sideways. Touching an empty
 * slot places whichever of the four pendant items is in use and records it as 1 to 4. Touching a
 * filled slot hands that pendant back as an item. Releasing the lever runs SolutionCheck. The
 * check succeeds only with the lever at m_LeverMaxX and the slots holding 1, 2, 3, 4 in order.
 * Otherwise the lever slides back to its start in Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class S12_Popup_3 : UI_Popup_Base
{
	/// <summary>
	/// Lever_Drag uses this camera to turn the mouse position into world coordinates.
	/// </summary>
	private Camera m_UICamera;
	[SerializeField] private GameObject m_Mirror;

	[SerializeField] private Transform m_Lever;
	[SerializeField] private Transform m_LeverMaxX;
	/// <summary>
	/// The lever's world position at Awake. It is the left end of the lever's travel and the point
	/// it returns to.
	/// </summary>
	private Vector2  m_LeverStartPos;

	[SerializeField] private GameObject m_Pandent_1_Hawke;
	[SerializeField] private GameObject m_Pandent_2_Snake;
	[SerializeField] private GameObject m_Pandent_3_Frog;
	[SerializeField] private GameObject m_Pandent_4_Worm;

	[SerializeField] private List<GameObject> m_SlotList = new List<GameObject>();
	private List<Vector3> m_SlotPosList = new List<Vector3>();
	/// <summary>
	/// One entry per slot: 0 means empty, and 1 to 4 names the pendant placed there.
	/// </summary>
	private List<int> m_SolutionIndex = new List<int>();

	/// <summary>
	/// 0 while the lever is held and -1 otherwise. Update drags the lever only at 0.
	/// </summary>
	private int m_DragIndex = -1;

	#region State
	/// <summary>
	/// eNone lets the lever follow the mouse, eTop pins it at the maximum, and eMove slides it
	/// back.
	/// </summary>
	private enum eLeverState
	{
		eNone = 0,
		eTop,
		eMove,
	}
	private eLeverState m_LeverState;
	#endregion

	void Awake()
	{
		m_UICamera = GameObject.Find ("Camera").GetComponent<Camera> ();

		m_LeverState = eLeverState.eNone;
		m_LeverStartPos = new Vector2(m_Lever.position.x, m_Lever.position.y);

		m_SlotPosList.Add (new Vector3 (-182.3f, 0.1f, 0));
		m_SlotPosList.Add (new Vector3 (-65.5f, 0.1f, 0));
		m_SlotPosList.Add (new Vector3 (50.6f, 0.1f, 0));
		m_SlotPosList.Add (new Vector3 (166.6f, 0.1f, 0));

		m_SolutionIndex.Add (0);
		m_SolutionIndex.Add (0);
		m_SolutionIndex.Add (0);
		m_SolutionIndex.Add (0);
	}
		
	public void Set_Mirror()
	{
		if (m_Mirror.activeSelf && Inventory.Shared.IsUsingItem ("s2_hammer")) 
		{	
			m_Mirror.SetActive (false);
			m_Lever.gameObject.SetActive (true);
			for (int a = 0; a < m_SlotList.Count; ++a) 
			{
				m_SlotList [a].SetActive (true);
			}
			m_SuccessFunc.Invoke (0);

			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_WardrobeOpen);
		}
	}

	private void Set_Slot_Pandent(int _index)
	{
		if (m_IsSuccess)
			return;

		// Each placing branch removes the item from the inventory. Emptying a slot returns the
		// pendant through UI_GetItem and sets the slot back to 0.
		if (m_SolutionIndex [_index] == 0) 
		{
			if (Inventory.Shared.IsUsingItem ("s2_puzzle_1hawke")) 
			{	
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_TV_Off);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				Inventory.Shared.RemoveUsingItem ();

				m_Pandent_1_Hawke.SetActive (true);
				m_Pandent_1_Hawke.transform.localPosition = m_SlotPosList [_index];
				m_SolutionIndex [_index] = 1;
			} 
			else if (Inventory.Shared.IsUsingItem ("s2_puzzle_2snake")) 
			{
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_TV_Off);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				Inventory.Shared.RemoveUsingItem ();

				m_Pandent_2_Snake.SetActive (true);
				m_Pandent_2_Snake.transform.localPosition = m_SlotPosList [_index];
				m_SolutionIndex [_index] = 2;
			} 
			else if (Inventory.Shared.IsUsingItem ("s2_puzzle_3frog")) 
			{
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_TV_Off);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				Inventory.Shared.RemoveUsingItem ();

				m_Pandent_3_Frog.SetActive (true);
				m_Pandent_3_Frog.transform.localPosition = m_SlotPosList [_index];
				m_SolutionIndex [_index] = 3;
			} 
			else if (Inventory.Shared.IsUsingItem ("s2_puzzle_4worm")) 
			{
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_TV_Off);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				Inventory.Shared.RemoveUsingItem ();

				m_Pandent_4_Worm.SetActive (true);
				m_Pandent_4_Worm.transform.localPosition = m_SlotPosList [_index];
				m_SolutionIndex [_index] = 4;
			}
		} 
		else if (m_SolutionIndex [_index] == 1) 
		{
			m_Pandent_1_Hawke.SetActive (false);
			UI_GetItem.GetInstance ().Set_Get_Item ("s2_puzzle_1hawke");
			m_SolutionIndex [_index] = 0;
		} 
		else if (m_SolutionIndex [_index] == 2) 
		{
			m_Pandent_2_Snake.SetActive (false);
			UI_GetItem.GetInstance ().Set_Get_Item ("s2_puzzle_2snake");
			m_SolutionIndex [_index] = 0;
		} 
		else if (m_SolutionIndex [_index] == 3) 
		{
			m_Pandent_3_Frog.SetActive (false);
			UI_GetItem.GetInstance ().Set_Get_Item ("s2_puzzle_3frog");
			m_SolutionIndex [_index] = 0;
		} 
		else if (m_SolutionIndex [_index] == 4) 
		{
			m_Pandent_4_Worm.SetActive (false);
			UI_GetItem.GetInstance ().Set_Get_Item ("s2_puzzle_4worm");
			m_SolutionIndex [_index] = 0;
		}
	}

	public void Set_Slot_1()
	{
		Set_Slot_Pandent (0);
	}

	public void Set_Slot_2()
	{
		Set_Slot_Pandent (1);
	}

	public void Set_Slot_3()
	{
		Set_Slot_Pandent (2);
	}

	public void Set_Slot_4()
	{
		Set_Slot_Pandent (3);
	}

	/// <summary>
	/// Unless the puzzle is solved, disabling the popup drops any drag and parks the lever at a
	/// fixed local position. Placed pendants stay where they are.
	/// </summary>
	void OnDisable()
	{
		if (!m_IsSuccess) 
		{
			m_DragIndex = -1;
			m_Lever.transform.localPosition = new Vector3 (-93, 100.5f, 0);
			m_LeverState = eLeverState.eNone;
		}
	}

	#region Lever_1
	private void Lever_Press()
	{
		if (m_IsSuccess)
			return;

		// The lever can be grabbed only at or left of its start, so it cannot be caught while
		// sliding back or pinned at the top.
		if (m_Lever.transform.position.x <= m_LeverStartPos.x)
		{
			m_DragIndex = 0;

			m_LeverState = eLeverState.eNone;
		}
	}

	private void Lever_Drag()
	{
		if (m_IsSuccess)
			return;

		if (m_LeverState == eLeverState.eNone) 
		{
			Vector3 newPos = m_UICamera.ScreenToWorldPoint (Input.mousePosition);

			// If the mouse is left of the start, the lever stays at the start. Between the start
			// and the maximum it follows the mouse. At or past the maximum it is pinned there and
			// the state becomes eTop, which stops further moves until release.
			if (newPos.x >= m_LeverStartPos.x && newPos.x < m_LeverMaxX.position.x) 
			{
				m_Lever.position = new Vector3 (newPos.x, m_LeverStartPos.y, 0);
			} 
			else if (newPos.x >= m_LeverMaxX.position.x) 
			{
				m_Lever.position = new Vector3 (m_LeverMaxX.position.x, m_LeverStartPos.y, 0);

				m_LeverState = eLeverState.eTop;
			} 
			else
			{
				m_Lever.position = new Vector3 (m_LeverStartPos.x, m_LeverStartPos.y, 0);
			}
		}
	}

	public void Lever_Release()
	{
		if (m_IsSuccess)
			return;
		
		if (m_Lever.position.x <= m_LeverStartPos.x) 
		{
			m_LeverState = eLeverState.eNone;
		} 
		else if (m_Lever.position.x >= m_LeverMaxX.position.x) 
		{
			m_LeverState = eLeverState.eTop;
		} 
		else 
		{
			m_LeverState = eLeverState.eMove;
		}

		// Cleared before the check, so Update stops dragging once the lever is let go.
		m_DragIndex = -1;

		SolutionCheck ();
	}
	#endregion

	#region Lever_Input
	public void Lever_1_Press()
	{
		Lever_Press ();
	}

	private void Lever_1_Drag()
	{
		Lever_Drag ();
	}

	public void Lever_1_Release()
	{
		Lever_Release ();
	}
	#endregion

	private void Lever_Top()
	{
		m_LeverState = eLeverState.eMove;
	}

	void Update()
	{
		if (m_IsSuccess)
			return;
		
		if (m_DragIndex == 0)
			Lever_1_Drag ();
		
		if (m_LeverState == eLeverState.eMove) 
		{
			// The lever slides left at 0.3 world units per second. From 0.6 units right of the
			// start it takes 2 s, then snaps exactly onto the start.
			m_Lever.position -= Vector3.right * Time.deltaTime * 0.3f;

			if (m_Lever.position.x <= m_LeverStartPos.x)
			{
				m_Lever.position = new Vector3 (m_LeverStartPos.x, m_LeverStartPos.y, 0);
				m_LeverState = eLeverState.eNone;
			}
		}
	}

	private void SolutionCheck()
	{
		// 레버1
		bool isSuccess = true;

		if (m_LeverState != eLeverState.eTop)
			isSuccess = false;

		// 슬롯 목걸이 정답
		if (isSuccess) {
			if (m_SolutionIndex [0] != 1)
				isSuccess = false;
			if (m_SolutionIndex [1] != 2)
				isSuccess = false;
			if (m_SolutionIndex [2] != 3)
				isSuccess = false;
			if (m_SolutionIndex [3] != 4)
				isSuccess = false;
		}

		if(isSuccess)
		{
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_TV_On);
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
			m_SuccessFunc.Invoke(1);
			// From here on every entry point returns early, and OnDisable no longer resets the
			// lever.
			m_IsSuccess = true;

			m_Lever.GetComponent<Collider2D> ().enabled = false;
			COMMON.Common.Shared.m_isPopupAni = false;

			Hint_Controller.GetInstance ().Set_HintClear (3);
		}
		else
		{
			// Any failure sets eMove, even for a release at the top. A release at the start gets
			// eMove too, and Update snaps it back to eNone on the next frame.
			Lever_Top ();
		}
	}
}
