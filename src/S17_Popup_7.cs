/*
 * Runs a dish-rotation puzzle. Each of eight dishes turns a quarter turn per touch while a counter
 * tracks its quarter count from 0 to 3. After every touch, SolutionCheck compares all counts with
 * a fixed pattern. A full match plays a sound, sets m_IsSuccess so further touches are ignored,
 * and reports step 0.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S17_Popup_7 : UI_Popup_Base
{
	/// <summary>
	/// Eight transforms, in the same order as m_Solution and m_SolutionCheck.
	/// </summary>
	[SerializeField] List<Transform>		m_DishList = new List<Transform>();

	private List<int>						m_Solution = new List<int>();
	private List<int>						m_SolutionCheck = new List<int>();

	// Use this for initialization
	void Start ()
	{
		// Target quarter count for each dish; for example, dish 0 needs three touches from its
		// start.
		m_Solution.Add(3);
		m_Solution.Add(1);
		m_Solution.Add(2);
		m_Solution.Add(2);
		m_Solution.Add(3);
		m_Solution.Add(0);
		m_Solution.Add(1);
		m_Solution.Add(3);

		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
		m_SolutionCheck.Add(0);
	}

	private void Touch_Dish(int _index)
	{
		if(m_IsSuccess) return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_31_s74);

		m_SolutionCheck[_index]++;
		// The count wraps from 3 to 0, matching four -90 degree turns being a full circle, so the
		// count and the visible angle stay in step.
		if(m_SolutionCheck[_index] > 3) m_SolutionCheck[_index] = 0;
		m_DishList[_index].Rotate(new Vector3(0.0f, 0.0f, -90.0f));

		SolutionCheck();
	}
	public void Touch_Dish_1()
	{
		Touch_Dish(0);
	}
	public void Touch_Dish_2()
	{
		Touch_Dish(1);
	}
	public void Touch_Dish_3()
	{
		Touch_Dish(2);
	}
	public void Touch_Dish_4()
	{
		Touch_Dish(3);
	}
	public void Touch_Dish_5()
	{
		Touch_Dish(4);
	}
	public void Touch_Dish_6()
	{
		Touch_Dish(5);
	}
	public void Touch_Dish_7()
	{
		Touch_Dish(6);
	}
	public void Touch_Dish_8()
	{
		Touch_Dish(7);
	}

	private void SolutionCheck()
	{
		bool _IsSuccess = true;
		for(int i = 0; i < m_Solution.Count; ++i)
		{
			if(m_Solution[i] != m_SolutionCheck[i])
			{
				_IsSuccess = false;
				break;
			}
		}

		if(_IsSuccess)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_32_s77);
			
			m_IsSuccess = true;
			m_SuccessFunc(0);
		}
	}
}
