/*
 * Runs a rotation puzzle on up to sixteen blocks: Start turns each block a random 0 to 3 quarter
 * turns clockwise and records that count, each tap adds one more quarter turn, and the puzzle is
 * solved when every count is back to 0. Show_Popup shows or hides the hint button from the puzzle
 * state and a saved key, and Use_GodHand resets every block to solve it at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class S2_PuzzlePopup_1 : UI_Popup_Base
{
	[SerializeField]
	private List<Transform>     m_BlockList            = new List<Transform>();

	[SerializeField]
	private GameObject          m_SuccessObj;

	private List<int>           m_BlockRotationNumList = new List<int>();

	private void Start()
	{
		for (int ii = 0; ii < m_BlockList.Count; ii++)
		{
			// Integer Random.Range excludes the upper bound, so num is 0 to 3; since Use_GodHand
			// resets to identity, count 0 is expected to be the block's unrotated pose.
			int num = Random.Range(0, 4);
			m_BlockList[ii].Rotate(new Vector3(0F, 0F, -90F * num));
			m_BlockRotationNumList.Add(num);
		}
	}

	public override void Show_Popup()
	{
		if (COMMON.Common.Shared.m_isPopupAni == true)
			return;
		
		base.Show_Popup();
		m_IsPuzzlePopup = true;

		if (m_IsSuccess == false)
		{
			string value = null;
			value = DataManager.Shard.Load_Data("S2_PuzzlePopup_1_UseGodHand");
			// A stored value for this key means the hint was used before, and that is passed to
			// Show_GodHand.
			if (value != null)
				RightTop_Menu.GetInstance().Show_GodHand(true);
			else
				RightTop_Menu.GetInstance().Show_GodHand(false);
		}
		else
			RightTop_Menu.GetInstance().Hide_GodHand();
	}

	private void Set_RotationNum(int _index)
	{
		if (m_SuccessObj.activeSelf == false)
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
			int rotationNum = m_BlockRotationNumList[_index];
			rotationNum++;
			// Wraps at four quarter turns: a block at 3 tapped once goes to 0, its total turn of
			// -360 degrees looking unrotated again.
			if (rotationNum >= 4)
				rotationNum = 0;
			m_BlockRotationNumList[_index] = rotationNum;
			m_BlockList[_index].Rotate(new Vector3(0F, 0F, -90F));
			SolutionCheck();
		}
	}

	public void Touch_Block_1()
	{
		Set_RotationNum(0);
	}
	public void Touch_Block_2()
	{
		Set_RotationNum(1);
	}
	public void Touch_Block_3()
	{
		Set_RotationNum(2);
	}
	public void Touch_Block_4()
	{
		Set_RotationNum(3);
	}
	public void Touch_Block_5()
	{
		Set_RotationNum(4);
	}
	public void Touch_Block_6()
	{
		Set_RotationNum(5);
	}
	public void Touch_Block_7()
	{
		Set_RotationNum(6);
	}
	public void Touch_Block_8()
	{
		Set_RotationNum(7);
	}
	public void Touch_Block_9()
	{
		Set_RotationNum(8);
	}
	public void Touch_Block_10()
	{
		Set_RotationNum(9);
	}
	public void Touch_Block_11()
	{
		Set_RotationNum(10);
	}
	public void Touch_Block_12()
	{
		Set_RotationNum(11);
	}
	public void Touch_Block_13()
	{
		Set_RotationNum(12);
	}
	public void Touch_Block_14()
	{
		Set_RotationNum(13);
	}
	public void Touch_Block_15()
	{
		Set_RotationNum(14);
	}
	public void Touch_Block_16()
	{
		Set_RotationNum(15);
	}

	private void SolutionCheck()
	{
		bool isSuccess = true;

		for (int ii = 0; ii < m_BlockRotationNumList.Count; ii++)
		{
			if (m_BlockRotationNumList[ii] > 0)
			{
				isSuccess = false;
				break;
			}
		}

		if (isSuccess)
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
			m_SuccessObj.SetActive(true);
			m_SuccessFunc(0);
			m_IsSuccess = true;

			RightTop_Menu.GetInstance().Hide_GodHand();
		}
	}

	public void Use_GodHand()
	{
		COMMON.Common.Shared.Add_Achivement_12();

		DataManager.Shard.Save_Data("S2_PuzzlePopup_1_UseGodHand", "True");
		for (int ii = 0; ii < m_BlockRotationNumList.Count; ii++)
		{
			m_BlockRotationNumList[ii] = 0;
			// Sets the rotation directly instead of unwinding the count, so every block matches
			// count 0 whatever its current angle.
			m_BlockList[ii].localRotation = Quaternion.identity;
		}
		SolutionCheck();
	}
}
