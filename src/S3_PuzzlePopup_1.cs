/*
 * Implements a four-digit keypad lock. Digit buttons fill up to four slots, showing each digit's
 * sprite and recording it in m_NumCountList. Delete empties the last filled slot, and Enter joins
 * the recorded digits into a string and compares it with the solution. A match swaps the number
 * screen for the open screen and reports success 0. A mismatch clears every slot and fades an
 * error overlay out in ErrorLoop, keeping the shared m_isPopupAni flag raised so that all keypad
 * input is ignored until the fade ends.
 */
using COMMON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S3_PuzzlePopup_1 : UI_Popup_Base
{
	private const string m_Solution = "4885";

	/// <summary>
	/// Next free slot, from 0 to 4. Set_Num raises it, Delete lowers it and ErrorLoop resets it to
	/// 0.
	/// </summary>
	private int m_NumListIndex;

	[SerializeField]
	private GameObject m_ScreenNum;

	[SerializeField]
	private UI2DSprite m_ScreenError;

	[SerializeField]
	private GameObject m_ScreenOpen;

	[SerializeField]
	private AnimationCurve m_AnimationCurve;

	private float m_ErrorTimer;

	[SerializeField]
	private List<UI2DSprite> m_NumList = new List<UI2DSprite>();

	[SerializeField]
	private List<Sprite> m_NumImageList = new List<Sprite>();

	/// <summary>
	/// One entry per slot, with -1 meaning empty, filled with four -1 values in Start. ErrorLoop
	/// indexes it up to m_NumList's count, so m_NumList needs at most four entries.
	/// </summary>
	private List<int> m_NumCountList = new List<int>();

	private StringBuilder m_SolutionString = new StringBuilder();

	private float m_ErrorTime = 1.66f;

	private void Start()
	{
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
		this.m_NumCountList.Add(-1);
	}

	private void Set_Num(int _index)
	{
		// The key sound plays even when the press is then ignored.
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Drawer2);
		if (this.m_ScreenOpen.activeSelf || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		// At index 4 every slot is full and the press is ignored. For example, after pressing 4,
		// 8, 8 the index is 3, so pressing 5 fills slot 3, stores 5 there and moves the index to
		// 4.
		if (this.m_NumListIndex + 1 <= 4)
		{
			this.m_NumList[this.m_NumListIndex].sprite2D = this.m_NumImageList[_index];
			this.m_NumList[this.m_NumListIndex].gameObject.SetActive(true);
			this.m_NumCountList[this.m_NumListIndex] = _index;
			this.m_NumListIndex++;
		}
	}

	public void Touch_NumPad_1()
	{
		this.Set_Num(1);
	}

	public void Touch_NumPad_2()
	{
		this.Set_Num(2);
	}

	public void Touch_NumPad_3()
	{
		this.Set_Num(3);
	}

	public void Touch_NumPad_4()
	{
		this.Set_Num(4);
	}

	public void Touch_NumPad_5()
	{
		this.Set_Num(5);
	}

	public void Touch_NumPad_6()
	{
		this.Set_Num(6);
	}

	public void Touch_NumPad_7()
	{
		this.Set_Num(7);
	}

	public void Touch_NumPad_8()
	{
		this.Set_Num(8);
	}

	public void Touch_NumPad_9()
	{
		this.Set_Num(9);
	}

	public void Touch_NumPad_0()
	{
		this.Set_Num(0);
	}

	public void Touch_NumPad_Del()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Drawer2);
		if (this.m_ScreenOpen.activeSelf || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		// At index 0 nothing is entered and Delete does nothing. Otherwise it steps back first so
		// that it hides the last filled slot, not the empty one after it.
		if (this.m_NumListIndex - 1 >= 0)
		{
			this.m_NumListIndex--;
			this.m_NumList[this.m_NumListIndex].gameObject.SetActive(false);
			this.m_NumCountList[this.m_NumListIndex] = -1;
		}
	}

	public void Touch_NumPad_Enter()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Drawer2);
		this.SolutionCheck();
	}

	public void SolutionCheck()
	{
		if (this.m_ScreenOpen.activeSelf || COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		// Clearing first keeps the previous attempt's digits out of this comparison.
		this.m_SolutionString.Remove(0, this.m_SolutionString.Length);
		for (int i = 0; i < this.m_NumCountList.Count; i++)
		{
			// Empty slots are skipped, so a short entry such as 4, 8 builds "48" and fails the
			// comparison instead of throwing.
			if (this.m_NumCountList[i] >= 0)
			{
				this.m_SolutionString.Append(this.m_NumCountList[i]);
			}
		}
		// Raised before the branch. The success path lowers it at once, while the error path
		// leaves it to the end of ErrorLoop.
		COMMON.Common.Shared.m_isPopupAni = true;
		if ("4885".Equals(this.m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Sheet);
			this.m_ScreenNum.SetActive(false);
			this.m_ScreenOpen.SetActive(true);
			this.m_SuccessFunc(0);
			Hint_Controller.GetInstance().Set_HintClear(0);
			COMMON.Common.Shared.m_isPopupAni = false;
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassButton);
			this.m_ScreenError.gameObject.SetActive(true);
			base.StartCoroutine("ErrorLoop");
		}
	}

	private IEnumerator ErrorLoop()
	{
		// Wipes the wrong entry at once, before the fade, so the next attempt starts at slot 0.
		for (int i = 0; i < this.m_NumList.Count; i++)
		{
			this.m_NumList[i].gameObject.SetActive(false);
			this.m_NumCountList[i] = -1;
			this.m_NumListIndex = 0;
		}
		// Each frame the overlay's alpha moves from 1 toward 0 along m_AnimationCurve, evaluated
		// at elapsed over total time. For example, 0.83 s into 1.66 s evaluates the curve at 0.5.
		while (this.m_ErrorTimer <= this.m_ErrorTime)
		{
			yield return null;
			this.m_ScreenError.color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), this.m_AnimationCurve.Evaluate(this.m_ErrorTimer / this.m_ErrorTime));
			this.m_ErrorTimer += Time.deltaTime;
		}
		this.m_ErrorTime = 1.66f;
		// Resetting the timer lets the next wrong entry replay the fade from the start.
		this.m_ErrorTimer = 0f;
		this.m_ScreenError.gameObject.SetActive(false);
		COMMON.Common.Shared.m_isPopupAni = false;
		yield break;
	}
}
