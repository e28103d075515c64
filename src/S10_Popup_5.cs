/*
 * A six-digit coloured code lock. Using the pendant item reveals the keypad. Each key release
 * writes one digit into the next of six slots, in yellow or green depending on which toggle button
 * is hidden. The sixth digit runs SolutionCheck, which compares digit and colour slot by slot
 * against the solution lists that Start fills. A match shows the open screen and reports step 1. A
 * mismatch starts ErrorLoop, which empties the slots and fades the error screen while
 * Common.Shared.m_isPopupAni blocks further input.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using COMMON;
using UnityEngine;

public class S10_Popup_5 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Pandent;

	[SerializeField]
	private GameObject m_NumButtonObj;

	[SerializeField]
	private List<Transform> m_NumButtonList = new List<Transform>();

	[SerializeField]
	private Transform m_ButtonImage;

	[SerializeField]
	private GameObject m_ScreenNum;

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	/// <summary>
	/// Next slot to fill, from 0 to 6. It reaches 6 after the sixth digit and goes back to 0 only
	/// in ErrorLoop.
	/// </summary>
	private int m_NumListIndex;

	/// <summary>
	/// Entered digit per slot, where -1 marks an empty slot; Set_Num and ErrorLoop index it by
	/// slot.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	/// <summary>
	/// Expected digits, read index by index in SolutionCheck, so it needs at least as many entries
	/// as m_NumCountList.
	/// </summary>
	private List<int> m_Solution_NumCountList = new List<int>();

	/// <summary>
	/// Per-slot colour of the entered digit: true for yellow, false for green.
	/// </summary>
	private List<bool> m_NumYellowCheckList = new List<bool>();

	private List<bool> m_Solution_NumYellowCheckList = new List<bool>();

	[SerializeField]
	private GameObject m_YellowButton;

	[SerializeField]
	private GameObject m_GreenButton;

	private StringBuilder m_SolutionString = new StringBuilder();

	[SerializeField]
	private UI2DSprite m_ScreenError;

	private float m_ErrorTimer;

	/// <summary>
	/// Length in seconds of the error fade. ErrorLoop divides the elapsed time by it to get the
	/// curve input.
	/// </summary>
	private float m_ErrorTime = 1.66f;

	[SerializeField]
	private AnimationCurve m_AnimationCurve;

	[SerializeField]
	private GameObject m_ScreenOpen;

	/// <summary>
	/// Set_Num writes into m_NumCountList and m_NumYellowCheckList by index, so both need their six
	/// entries from here before the first key is entered.
	/// </summary>
	private void Start()
	{
		m_Solution_NumCountList.Add(1);
		m_Solution_NumCountList.Add(5);
		m_Solution_NumCountList.Add(4);
		m_Solution_NumCountList.Add(8);
		m_Solution_NumCountList.Add(3);
		m_Solution_NumCountList.Add(9);
		m_Solution_NumYellowCheckList.Add(false);
		m_Solution_NumYellowCheckList.Add(true);
		m_Solution_NumYellowCheckList.Add(false);
		m_Solution_NumYellowCheckList.Add(true);
		m_Solution_NumYellowCheckList.Add(false);
		m_Solution_NumYellowCheckList.Add(false);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumYellowCheckList.Add(false);
		m_NumYellowCheckList.Add(false);
		m_NumYellowCheckList.Add(false);
		m_NumYellowCheckList.Add(false);
		m_NumYellowCheckList.Add(false);
		m_NumYellowCheckList.Add(false);
	}

	public void Use_Pandent()
	{
		if (Inventory.Shared.IsUsingItem("s10_pandent"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			Inventory.Shared.RemoveUsingItem();
			m_Pandent.SetActive(true);
			m_NumButtonObj.SetActive(true);
			m_SuccessFunc(0);
		}
	}

	/// <summary>
	/// The sound plays before the m_isPopupAni check, so a blocked press still makes a sound.
	/// Example: with two digits entered (index 2) and the green toggle hidden, pressing 4 shows
	/// sprite 4 in green in slot 2, stores 4 with flag false, and moves the index to 3.
	/// </summary>
	private void Set_Num(int _index)
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
		if (Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Presses after the sixth digit are ignored until ErrorLoop resets the index. After a
		// correct code the index stays at 6, so the keypad stays dead.
		if (m_NumListIndex + 1 <= 6)
		{
			m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
			m_NumList[m_NumListIndex].gameObject.SetActive(true);
			m_NumCountList[m_NumListIndex] = _index;
			// Touch_YellowButton hides the yellow toggle, so a hidden yellow toggle means yellow
			// mode. If both toggles are visible, neither branch runs and the slot keeps its
			// previous colour and flag.
			if (!m_YellowButton.activeSelf)
			{
				m_NumList[m_NumListIndex].color = new Color(1f, 1f, 0f, 1f);
				m_NumYellowCheckList[m_NumListIndex] = true;
			}
			else if (!m_GreenButton.activeSelf)
			{
				m_NumList[m_NumListIndex].color = new Color(0f, 0.8156863f, 0.19607843f, 1f);
				m_NumYellowCheckList[m_NumListIndex] = false;
			}
			m_NumListIndex++;
			if (m_NumListIndex == 6)
			{
				SolutionCheck();
			}
		}
	}

	/// <summary>
	/// Moves the pressed-key highlight onto that key's position. Release_NumButton hides it again,
	/// and neither call enters a digit.
	/// </summary>
	private void Press_NumButton(int _index)
	{
		m_ButtonImage.gameObject.SetActive(true);
		m_ButtonImage.localPosition = m_NumButtonList[_index].localPosition;
	}

	public void Release_NumButton()
	{
		m_ButtonImage.gameObject.SetActive(false);
	}

	public void Touch_NumPad_0_Press()
	{
		Press_NumButton(0);
	}

	public void Touch_NumPad_0()
	{
		Set_Num(0);
	}

	public void Touch_NumPad_1_Press()
	{
		Press_NumButton(1);
	}

	public void Touch_NumPad_1()
	{
		Set_Num(1);
	}

	public void Touch_NumPad_2_Press()
	{
		Press_NumButton(2);
	}

	public void Touch_NumPad_2()
	{
		Set_Num(2);
	}

	public void Touch_NumPad_3_Press()
	{
		Press_NumButton(3);
	}

	public void Touch_NumPad_3()
	{
		Set_Num(3);
	}

	public void Touch_NumPad_4_Press()
	{
		Press_NumButton(4);
	}

	public void Touch_NumPad_4()
	{
		Set_Num(4);
	}

	public void Touch_NumPad_5_Press()
	{
		Press_NumButton(5);
	}

	public void Touch_NumPad_5()
	{
		Set_Num(5);
	}

	public void Touch_NumPad_6_Press()
	{
		Press_NumButton(6);
	}

	public void Touch_NumPad_6()
	{
		Set_Num(6);
	}

	public void Touch_NumPad_7_Press()
	{
		Press_NumButton(7);
	}

	public void Touch_NumPad_7()
	{
		Set_Num(7);
	}

	public void Touch_NumPad_8_Press()
	{
		Press_NumButton(8);
	}

	public void Touch_NumPad_8()
	{
		Set_Num(8);
	}

	public void Touch_NumPad_9_Press()
	{
		Press_NumButton(9);
	}

	public void Touch_NumPad_9()
	{
		Set_Num(9);
	}

	/// <summary>
	/// While the toggle is held, its image drops to alpha 0.01; the release handler restores full
	/// alpha.
	/// </summary>
	public void Touch_YellowPress()
	{
		m_YellowButton.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 0.01f);
	}

	public void Touch_YellowRelease()
	{
		m_YellowButton.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Swaps which toggle is visible. The hidden one decides the colour of every later digit.
	/// </summary>
	public void Touch_YellowButton()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);
		m_YellowButton.SetActive(false);
		m_GreenButton.SetActive(true);
	}

	public void Touch_GreenPress()
	{
		m_GreenButton.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 0.01f);
	}

	public void Touch_GreenRelease()
	{
		m_GreenButton.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 1f);
	}

	public void Touch_GreenButton()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);
		m_YellowButton.SetActive(true);
		m_GreenButton.SetActive(false);
	}

	/// <summary>
	/// Stops at the first slot whose digit or colour differs. Example: entering 1 5 4 8 3 9 all in
	/// green fails at slot 1, because the solution wants yellow there.
	/// </summary>
	public void SolutionCheck()
	{
		bool isCorrect = true;
		for (int i = 0; i < m_NumCountList.Count; i++)
		{
			if (m_NumCountList[i] != m_Solution_NumCountList[i])
			{
				isCorrect = false;
				break;
			}
			if (m_NumYellowCheckList[i] != m_Solution_NumYellowCheckList[i])
			{
				isCorrect = false;
				break;
			}
		}
		// Input is blocked before branching. The success path clears the block at once; the
		// failure path leaves it set until ErrorLoop finishes.
		Common.Shared.m_isPopupAni = true;
		if (isCorrect)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
			m_ScreenNum.SetActive(false);
			m_ScreenOpen.SetActive(true);
			m_SuccessFunc(1);
			Common.Shared.m_isPopupAni = false;
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Lazor);
			m_ScreenError.gameObject.SetActive(true);
			// The coroutine is started by its name as a string, so renaming ErrorLoop stops it
			// from running.
			StartCoroutine("ErrorLoop");
		}
	}

	/// <summary>
	/// Hides and clears all slots and sets the index to 0 first. The yellow flags are not cleared;
	/// they are overwritten as digits are entered again. Each frame then fades the error image from
	/// opaque to transparent along the curve, and the first update happens one frame after the
	/// yield.
	/// </summary>
	private IEnumerator ErrorLoop()
	{
		for (int i = 0; i < m_NumList.Count; i++)
		{
			m_NumList[i].gameObject.SetActive(false);
			m_NumCountList[i] = -1;
		}
		m_NumListIndex = 0;
		while (m_ErrorTimer <= m_ErrorTime)
		{
			yield return null;
			m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
			m_ErrorTimer += Time.deltaTime;
		}
		// Resets the timer so the next failure replays the full fade.
		m_ErrorTime = 1.66f;
		m_ErrorTimer = 0f;
		m_ScreenError.gameObject.SetActive(false);
		Common.Shared.m_isPopupAni = false;
	}
}
