/*
 * Runs a popup puzzle where placing a cupid item and a wire item, with both switches in their on
 * state, unlocks five sliding buttons whose heights must match a fixed code. Use_Cupid,
 * Use_Switch_1_Off and Use_Switch_2_Off each finish by checking that setup. Whichever completes it
 * sets m_IsButtonOn, disables both switch colliders and places the buttons. Set_Button then steps
 * one button and calls SolutionCheck. A full match starts SuccessLoop, which holds
 * Common.Shared.m_isPopupAni while the cupid slides across, then shows the heart and reports step
 * 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S17_Popup_3 : UI_Popup_Base
{
	[SerializeField] GameObject			m_Cupid;
	[SerializeField] GameObject			m_Wire;
	[SerializeField] GameObject			m_Heart;
	[SerializeField] GameObject			m_Spine_Lightning;
	[SerializeField] GameObject			m_Switch_1_On;
	[SerializeField] GameObject			m_Switch_1_Off;
	[SerializeField] GameObject			m_Switch_2_On;
	[SerializeField] GameObject			m_Switch_2_Off;

	/// <summary>
	/// Must hold at most five entries, because each button reads m_SolutionCheck by the same index
	/// and that list has five values.
	/// </summary>
	[SerializeField] List<Transform>	m_ButtonList = new List<Transform>();

	/// <summary>
	/// Once true it is never cleared here. From then on it blocks Use_Switch_1_On and
	/// Use_Switch_2_On, and it lets the Off handlers run their body even when the Off object is
	/// hidden.
	/// </summary>
	private bool						m_IsButtonOn;
	private float						m_Time;

	/// <summary>
	/// Target index into m_PosY for each button, in m_ButtonList order.
	/// </summary>
	private List<int>					m_Solution = new List<int>();
	/// <summary>
	/// Current m_PosY index for each button. All five start at 5, the top height of 53.0.
	/// </summary>
	private List<int>					m_SolutionCheck = new List<int>();
	/// <summary>
	/// Six heights indexed 0 to 5, so every m_SolutionCheck value from 0 to 5 is a valid index.
	/// </summary>
	private List<float>					m_PosY = new List<float>();

	// Use this for initialization
	void Start ()
	{
		// Button 0 must reach index 4 (height 43.5), which takes one press down from its starting
		// index 5.
		m_Solution.Add(4);
		m_Solution.Add(2);
		m_Solution.Add(3);
		m_Solution.Add(1);
		m_Solution.Add(5);

		m_SolutionCheck.Add(5);
		m_SolutionCheck.Add(5);
		m_SolutionCheck.Add(5);
		m_SolutionCheck.Add(5);
		m_SolutionCheck.Add(5);

		m_PosY.Add(8.2f);
		m_PosY.Add(16.8f);
		m_PosY.Add(26.0f);
		m_PosY.Add(35.5f);
		m_PosY.Add(43.5f);
		m_PosY.Add(53.0f);
	}

	// 큐피트화살
	public void Use_Cupid()
	{
		// Input is ignored while a popup animation such as SuccessLoop runs.
		if(Common.Shared.m_isPopupAni) return;

		if(Inventory.Shared.IsUsingItem("s7_cupid"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_On);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();

			m_Cupid.SetActive(true);

			// The cupid was just shown, so this checks whether the wire and both switches were
			// already in place; if so, the button puzzle opens now rather than from a switch
			// handler.
			if(m_Cupid.activeSelf && m_Switch_1_On.activeSelf && m_Switch_2_On.activeSelf && m_Wire.activeSelf)
			{
				m_IsButtonOn = true;

				// With the switch colliders off, the switches can no longer be toggled after the
				// puzzle opens.
				m_Switch_1_On.GetComponent<Collider2D>().enabled = false;
				m_Switch_2_On.GetComponent<Collider2D>().enabled = false;
				
				for(int i = 0; i < m_ButtonList.Count; ++i)
				{
					m_ButtonList[i].GetComponent<Collider2D>().enabled = true;
					// Before any press, each button sits at m_PosY[5] = 53.0.
					m_ButtonList[i].localPosition = new Vector3(m_ButtonList[i].localPosition.x, m_PosY[m_SolutionCheck[i]], m_ButtonList[i].localPosition.z);
				}

				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);
			}

			// Step 0 is reported whenever the cupid is placed, whether or not the puzzle opened.
			m_SuccessFunc(0);
			Hint_Controller.GetInstance().Set_HintClear(2);
		}
	}

	// 전선줄 사용
	public void Use_Wire()
	{
		if(Common.Shared.m_isPopupAni) return;

		// While the lightning shows, touching this spot triggers damage instead of accepting the
		// wire.
		if(m_Spine_Lightning.activeSelf)
		{
			Select_Damage();
		}
		else
		{
			if(Inventory.Shared.IsUsingItem("s7_wire"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
				Inventory.Shared.RemoveUsingItem();

				m_Wire.SetActive(true);

				Hint_Controller.GetInstance().Set_HintClear(3);
			}
		}
	}

	public void Use_Switch_1_On()
	{
		if(Common.Shared.m_isPopupAni || m_IsButtonOn) return;

		if(m_Switch_1_On.activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);

			m_Switch_1_On.SetActive(false);
			m_Switch_1_Off.SetActive(true);

			// The lightning hides only when there is no wire and both switches are off.
			if(!m_Wire.activeSelf && m_Switch_1_Off.activeSelf && m_Switch_2_Off.activeSelf)
			{
				m_Spine_Lightning.SetActive(false);
			}
		}
	}
	public void Use_Switch_1_Off()
	{
		if(Common.Shared.m_isPopupAni) return;

		if(m_Switch_1_Off.activeSelf || m_IsButtonOn)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);

			m_Switch_1_On.SetActive(true);
			m_Switch_1_Off.SetActive(false);

			// Turning a switch on with no wire present shows the lightning again.
			if(!m_Wire.activeSelf)
			{
				m_Spine_Lightning.SetActive(true);
			}
			else
			{
				// With the wire present, turning this switch on may be the last missing condition,
				// so the same unlock as in Use_Cupid runs here.
				if(m_Cupid.activeSelf && m_Switch_1_On.activeSelf && m_Switch_2_On.activeSelf && m_Wire.activeSelf)
				{
					m_IsButtonOn = true;

					m_Switch_1_On.GetComponent<Collider2D>().enabled = false;
					m_Switch_2_On.GetComponent<Collider2D>().enabled = false;
				
					for(int i = 0; i < m_ButtonList.Count; ++i)
					{
						m_ButtonList[i].GetComponent<Collider2D>().enabled = true;
						m_ButtonList[i].localPosition = new Vector3(m_ButtonList[i].localPosition.x, m_PosY[m_SolutionCheck[i]], m_ButtonList[i].localPosition.z);
					}

					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);
				}
			}
		}
	}

	public void Use_Switch_2_On()
	{
		if(Common.Shared.m_isPopupAni || m_IsButtonOn) return;

		if(m_Switch_2_On.activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);

			m_Switch_2_On.SetActive(false);
			m_Switch_2_Off.SetActive(true);

			if(!m_Wire.activeSelf && m_Switch_1_Off.activeSelf && m_Switch_2_Off.activeSelf)
			{
				m_Spine_Lightning.SetActive(false);
			}
		}
	}
	public void Use_Switch_2_Off()
	{
		if(Common.Shared.m_isPopupAni) return;

		if(m_Switch_2_Off.activeSelf || m_IsButtonOn)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_TV_Off);

			m_Switch_2_On.SetActive(true);
			m_Switch_2_Off.SetActive(false);

			if(!m_Wire.activeSelf)
			{
				m_Spine_Lightning.SetActive(true);
			}
			else
			{
				if(m_Cupid.activeSelf && m_Switch_1_On.activeSelf && m_Switch_2_On.activeSelf && m_Wire.activeSelf)
				{
					m_IsButtonOn = true;
					
					m_Switch_1_On.GetComponent<Collider2D>().enabled = false;
					m_Switch_2_On.GetComponent<Collider2D>().enabled = false;

					for(int i = 0; i < m_ButtonList.Count; ++i)
					{
						m_ButtonList[i].GetComponent<Collider2D>().enabled = true;
						m_ButtonList[i].localPosition = new Vector3(m_ButtonList[i].localPosition.x, m_PosY[m_SolutionCheck[i]], m_ButtonList[i].localPosition.z);
					}

					SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);
				}
			}
		}
	}

	private void Set_Button(int _index)
	{
		// After the puzzle is solved, presses are ignored.
		if(m_IsSuccess) return;

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);

		// Each press steps the index down and wraps from 0 back to 5, so six presses return a
		// button to where it started; for example 5 → 4 → … → 0 → 5.
		m_SolutionCheck[_index]--;
		if(m_SolutionCheck[_index] < 0) m_SolutionCheck[_index] = 5;
		m_ButtonList[_index].localPosition = new Vector3(m_ButtonList[_index].localPosition.x, m_PosY[m_SolutionCheck[_index]], m_ButtonList[_index].localPosition.z);

		SolutionCheck();
	}
	public void Set_Button_1()
	{
		Set_Button(0);
	}
	public void Set_Button_2()
	{
		Set_Button(1);
	}
	public void Set_Button_3()
	{
		Set_Button(2);
	}
	public void Set_Button_4()
	{
		Set_Button(3);
	}
	public void Set_Button_5()
	{
		Set_Button(4);
	}

	private void SolutionCheck()
	{
		bool _IsSuccess = true;
		// Stops at the first button whose index differs from its target.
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
			m_IsSuccess = true;
			// Setting the animation lock makes the other handlers return early until SuccessLoop
			// releases it.
			Common.Shared.m_isPopupAni = true;
			// The coroutine is started by name, so this string must match the method name.
			StartCoroutine("SuccessLoop");
		}
	}

	private IEnumerator SuccessLoop()
	{
		// One wait object is reused for every step of the loop.
		var _WaitForSeconds = new WaitForSeconds(0.01f);
		while(true)
		{
			yield return _WaitForSeconds;

			// The cupid moves along x from -215.8 to 69.5 at a fixed y of 115.4 as m_Time goes
			// from 0 to 1. Because m_Time rises by Time.deltaTime per step, the slide lasts about
			// one second.
			m_Cupid.transform.localPosition = Vector3.Lerp(new Vector3(-215.8f, 115.4f, 0.0f), new Vector3(69.5f, 115.4f, 0.0f), m_Time);
			m_Time += 1.0f * Time.deltaTime;
			if(m_Time > 1.0f)
			{
				break;
			}
		}

		// The heart shows and the input lock is released only after the slide ends.
		m_Heart.SetActive(true);
		Common.Shared.m_isPopupAni = false;

		Hint_Controller.GetInstance().Set_HintClear(4);
		
		m_SuccessFunc(1);

		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);
		
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
	}

	private void Select_Damage()
	{
		// No new damage effect starts while one is already showing; the DamageEnd callback below
		// does nothing.
		if(!DamageController.IsDamage)
		{
			DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
		}
	}
	private void DamageEnd()
	{
	}
}
