/*
 * A drawer puzzle. The fork turns hole 1 into hole 2 and is not consumed. Pulling the handle with
 * hole 2 showing opens the drawer and reveals the item. Otherwise ErrorLoop rattles the closed
 * drawer for m_ErrorTime seconds while m_isPopupAni blocks input.
 */
using System.Collections;
using System.Collections.Generic;
using COMMON;
using UnityEngine;

public class S11_Popup_7 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_Hole_1;

	[SerializeField]
	private GameObject m_Hole_2;

	[SerializeField]
	private Transform m_Drawer_Close;

	[SerializeField]
	private GameObject m_Drawer_Open;

	[SerializeField]
	private GameObject m_Item;

	private float m_ErrorTimer;

	/// <summary>
	/// Length in seconds of the rattle; the curve input is the elapsed time divided by this.
	/// </summary>
	private float m_ErrorTime = 0.6f;

	[SerializeField]
	private AnimationCurve m_AnimationCurve;

	public void Use_Hole()
	{
		if (m_Hole_1.activeSelf && Inventory.Shared.IsUsingItem("s1_fork"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Sheet);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
			m_Hole_1.SetActive(false);
			m_Hole_2.SetActive(true);
		}
	}

	public void Use_Handle()
	{
		// Ignoring touches during the rattle keeps a second ErrorLoop from starting while one is
		// running.
		if (Common.Shared.m_isPopupAni)
		{
			return;
		}
		if (m_Hole_2.activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_UseKey);
			m_Drawer_Close.gameObject.SetActive(false);
			m_Drawer_Open.SetActive(true);
			m_Item.SetActive(true);
		}
		else
		{
			Common.Shared.m_isPopupAni = true;
			StartCoroutine("ErrorLoop");
		}
	}

	private IEnumerator ErrorLoop()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Drawer2);
		while (m_ErrorTimer <= m_ErrorTime)
		{
			yield return null;
			// A curve value of 0 gives the first position and 1 gives the second. The drawer stays
			// wherever the last sampled value put it, since nothing resets the position.
			m_Drawer_Close.localPosition = Vector3.Lerp(new Vector3(-28f, -9f, 0f), new Vector3(-32f, -7f, 0f), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
			m_ErrorTimer += Time.deltaTime;
		}
		// Resets the timer so the next failed pull replays the full rattle.
		m_ErrorTime = 0.6f;
		m_ErrorTimer = 0f;
		Common.Shared.m_isPopupAni = false;
	}
}
