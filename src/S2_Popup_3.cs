/*
 * Runs a two-stage item puzzle keyed on which objects in m_GameObjectList are active: with the
 * first one shown, the helmet item moves to the next stage, and with the second shown, the sponge
 * item finishes it, showing the success objects and disabling m_Collider2D. Tapping without the
 * right item at either stage shows damage, unless damage is already showing.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// S2_Popup_3. 식물가꾸기
/// </summary>
public class S2_Popup_3 : UI_Popup_Base
{
	public Collider2D m_Collider2D;
	public List<GameObject> m_GameObjectList = new List<GameObject>(); //0 : light Up, 1 : Pleer, 2 : Dark, 3 : Succes, 4 : Light On

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void GameOver_SoundOff()
	{
	}
	public void GameOver_SoundOn()
	{
	}

	public void Select_Dark()
	{
		if (m_GameObjectList[0].activeSelf)      //light Up
		{
			if (Inventory.Shared.IsUsingItem("s2_helmet"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
				Hint_Controller.GetInstance().Set_HintClear(2);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
				// The item is consumed, and the first object is hidden before the next stage's
				// objects are shown, so the next tap takes the second branch.
				Inventory.Shared.RemoveUsingItem();
				m_GameObjectList[0].SetActive(false);
				m_GameObjectList[1].SetActive(true);
				m_GameObjectList[2].SetActive(true);
			}
			else if (!DamageController.IsDamage)
			{
				DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
			}
		}
		else if (m_GameObjectList[1].activeSelf)      //Pleer
		{
			if (Inventory.Shared.IsUsingItem("s2_sponge"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
				Inventory.Shared.RemoveUsingItem();
				m_GameObjectList[1].SetActive(false);
				m_GameObjectList[2].SetActive(false);
				m_GameObjectList[3].SetActive(true);
				m_GameObjectList[4].SetActive(true);
				m_Collider2D.enabled = false;
			}
			else if (!DamageController.IsDamage)
			{
				DamageController.GetInstance().Show_DamageType_1(1, DamageEnd);
			}
		}
	}

	private void DamageEnd()
	{

	}
}
