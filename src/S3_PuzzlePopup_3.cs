/*
 * Implements a timed-press puzzle with four buttons, each of which must be held for a set time:
 * button 1 for 3 to 4 seconds, button 2 for 4 to 5, button 3 for 2 to 3 and button 4 for 5 to 6.
 * Press lights the button's push light, Update adds frame time to that button's counter, and
 * Release checks the counter, lights the success lamp when it is in range and then resets it. Once
 * all four succeed, SuccessLoop fades the lamps and opens the cover. The god hand skips the puzzle
 * and is remembered in saved data.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S3_PuzzlePopup_3 : UI_Popup_Base
{
	/// <summary>
	/// Seconds the matching push light has been on. Update increases it, and every release sets it
	/// back to zero.
	/// </summary>
	private float m_Button_1_TimeCheck;

	private float m_Button_2_TimeCheck;

	private float m_Button_3_TimeCheck;

	private float m_Button_4_TimeCheck;

	/// <summary>
	/// Set once the button is released inside its window. After that, the button ignores further
	/// presses and releases.
	/// </summary>
	private bool m_Button_1_Success;

	private bool m_Button_2_Success;

	private bool m_Button_3_Success;

	private bool m_Button_4_Success;

	[SerializeField]
	private GameObject m_Cover_Close;

	[SerializeField]
	private GameObject m_Cover_Open;

	[SerializeField]
	private AnimationCurve m_AnimationCurve;

	private float m_SuccessTimer;

	[SerializeField]
	private List<GameObject> m_PushLight = new List<GameObject>();

	[SerializeField]
	private List<UI2DSprite> m_SuccessLight = new List<UI2DSprite>();

	private float m_SuccessTime = 1.5f;

	/// <summary>
	/// Does nothing while a popup animation runs. Before success, it shows the god hand, passing
	/// whether the saved used-flag key exists. After success, it hides the god hand.
	/// </summary>
	public override void Show_Popup()
	{
		if (COMMON.Common.Shared.m_isPopupAni)
		{
			return;
		}
		base.Show_Popup();
		this.m_IsPuzzlePopup = true;
		if (!this.m_IsSuccess)
		{
			if (DataManager.Shard.Load_Data("S3_PuzzlePopup_3_UseGodHand") != null)
			{
				RightTop_Menu.GetInstance().Show_GodHand(true);
			}
			else
			{
				RightTop_Menu.GetInstance().Show_GodHand(false);
			}
		}
		else
		{
			RightTop_Menu.GetInstance().Hide_GodHand();
		}
	}

	private void Update()
	{
		// The else-if chain stops at the first lit light, so each frame only the lowest-numbered
		// lit button's counter grows.
		if (this.m_PushLight[0].activeSelf)
		{
			this.m_Button_1_TimeCheck += 1f * Time.deltaTime;
			Debug.Log(this.m_Button_1_TimeCheck);
		}
		else if (this.m_PushLight[1].activeSelf)
		{
			this.m_Button_2_TimeCheck += 1f * Time.deltaTime;
			Debug.Log(this.m_Button_2_TimeCheck);
		}
		else if (this.m_PushLight[2].activeSelf)
		{
			this.m_Button_3_TimeCheck += 1f * Time.deltaTime;
			Debug.Log(this.m_Button_3_TimeCheck);
		}
		else if (this.m_PushLight[3].activeSelf)
		{
			this.m_Button_4_TimeCheck += 1f * Time.deltaTime;
			Debug.Log(this.m_Button_4_TimeCheck);
		}
	}

	public void Button_1_Press()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
		if (this.m_Button_1_Success)
		{
			return;
		}
		this.m_PushLight[0].SetActive(true);
	}

	public void Button_1_Release()
	{
		if (this.m_Button_1_Success)
		{
			return;
		}
		// For example, a release after holding for 3.5 s succeeds. At 2.9 s or 4.1 s it fails, and
		// the counter still resets below, so the player must hold again from zero.
		if (this.m_Button_1_TimeCheck >= 3f && this.m_Button_1_TimeCheck <= 4f)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
			this.m_SuccessLight[0].gameObject.SetActive(true);
			this.m_Button_1_Success = true;
			this.SolutionCheck();
		}
		this.m_PushLight[0].SetActive(false);
		this.m_Button_1_TimeCheck = 0f;
	}

	public void Button_2_Press()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
		if (this.m_Button_2_Success)
		{
			return;
		}
		this.m_Button_2_TimeCheck += 1f * Time.deltaTime;
		this.m_PushLight[1].SetActive(true);
	}

	public void Button_2_Release()
	{
		if (this.m_Button_2_Success)
		{
			return;
		}
		if (this.m_Button_2_TimeCheck >= 4f && this.m_Button_2_TimeCheck <= 5f)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
			this.m_SuccessLight[1].gameObject.SetActive(true);
			this.m_Button_2_Success = true;
			this.SolutionCheck();
		}
		this.m_PushLight[1].SetActive(false);
		this.m_Button_2_TimeCheck = 0f;
	}

	public void Button_3_Press()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
		if (this.m_Button_3_Success)
		{
			return;
		}
		this.m_Button_3_TimeCheck += 1f * Time.deltaTime;
		this.m_PushLight[2].SetActive(true);
	}

	public void Button_3_Release()
	{
		if (this.m_Button_3_Success)
		{
			return;
		}
		if (this.m_Button_3_TimeCheck >= 2f && this.m_Button_3_TimeCheck <= 3f)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
			this.m_SuccessLight[2].gameObject.SetActive(true);
			this.m_Button_3_Success = true;
			this.SolutionCheck();
		}
		this.m_PushLight[2].SetActive(false);
		this.m_Button_3_TimeCheck = 0f;
	}

	public void Button_4_Press()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
		if (this.m_Button_4_Success)
		{
			return;
		}
		this.m_Button_4_TimeCheck += 1f * Time.deltaTime;
		this.m_PushLight[3].SetActive(true);
	}

	public void Button_4_Release()
	{
		if (this.m_Button_4_Success)
		{
			return;
		}
		if (this.m_Button_4_TimeCheck >= 5f && this.m_Button_4_TimeCheck <= 6f)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
			this.m_SuccessLight[3].gameObject.SetActive(true);
			this.m_Button_4_Success = true;
			this.SolutionCheck();
		}
		this.m_PushLight[3].SetActive(false);
		this.m_Button_4_TimeCheck = 0f;
	}

	private void SolutionCheck()
	{
		// Called after each button success and from Use_GodHand. It acts only when all four flags
		// are true.
		if (this.m_Button_1_Success && this.m_Button_2_Success && this.m_Button_3_Success && this.m_Button_4_Success)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
			// Stays raised until SuccessLoop ends, so Show_Popup and other checks of this flag
			// ignore input meanwhile.
			COMMON.Common.Shared.m_isPopupAni = true;
			RightTop_Menu.GetInstance().Hide_GodHand();
			// With m_IsSuccess set, later Show_Popup calls hide the god hand instead of offering
			// it.
			this.m_IsSuccess = true;
			base.StartCoroutine("SuccessLoop");
		}
	}

	private IEnumerator SuccessLoop()
	{
		// Fades every success lamp from opaque to transparent over 1.5 s along m_AnimationCurve,
		// then swaps the closed cover for the open one and reports success 0.
		while (this.m_SuccessTimer <= this.m_SuccessTime)
		{
			yield return null;
			for (int i = 0; i < this.m_SuccessLight.Count; i++)
			{
				this.m_SuccessLight[i].color = Color.Lerp(new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 0f), this.m_AnimationCurve.Evaluate(this.m_SuccessTimer / this.m_SuccessTime));
			}
			this.m_SuccessTimer += Time.deltaTime;
		}
		this.m_Cover_Close.SetActive(false);
		this.m_Cover_Open.SetActive(true);
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_29_s19);
		this.m_SuccessFunc(0);
		COMMON.Common.Shared.m_isPopupAni = false;
		yield break;
	}

	/// <summary>
	/// Saves the used flag and marks every button solved with its push light off. SolutionCheck
	/// then finds all four flags true and starts SuccessLoop.
	/// </summary>
	public void Use_GodHand()
	{
		COMMON.Common.Shared.Add_Achivement_12();
		DataManager.Shard.Save_Data("S3_PuzzlePopup_3_UseGodHand", "True");
		this.m_SuccessLight[0].gameObject.SetActive(true);
		this.m_SuccessLight[1].gameObject.SetActive(true);
		this.m_SuccessLight[2].gameObject.SetActive(true);
		this.m_SuccessLight[3].gameObject.SetActive(true);
		this.m_Button_1_Success = true;
		this.m_Button_2_Success = true;
		this.m_Button_3_Success = true;
		this.m_Button_4_Success = true;
		this.m_PushLight[0].SetActive(false);
		this.m_PushLight[1].SetActive(false);
		this.m_PushLight[2].SetActive(false);
		this.m_PushLight[3].SetActive(false);
		this.SolutionCheck();
	}

	public void Get_Key()
	{
		this.m_SuccessFunc(1);
	}
}
