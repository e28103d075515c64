/*
 * Cutting the ivy with "s2_shears" hides both ivy objects, moves touch from m_Collider to
 * m_ItemCollider and reports index 0. Get_Item turns m_Collider back on and reports 1. Once the
 * ivy is gone, using "c2_hidden_key" shows m_Key and reports 2, and the key item is not removed.
 */
using UnityEngine;

public class S12_Popup_2 : UI_Popup_Base 
{
	[SerializeField] private Collider2D m_Collider;
	[SerializeField] private GameObject m_Ivy_1;
	[SerializeField] private GameObject m_Ivy_2;
	[SerializeField] private Collider2D m_ItemCollider;

	[SerializeField] private GameObject m_Key;

	public void Use_Ivy()
	{
		if (m_Ivy_1.activeSelf) 
		{
			if (Inventory.Shared.IsUsingItem ("s2_shears")) 
			{	
				SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_PassOpen);

				TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
				m_Ivy_1.SetActive (false);
				m_Ivy_2.SetActive (false);
				m_ItemCollider.enabled = true;
				m_Collider.enabled = false;
				m_SuccessFunc.Invoke (0);
				Hint_Controller.GetInstance ().Set_HintClear (0);
			}
		} 
		else if (!m_Key.activeSelf && Inventory.Shared.IsUsingItem ("c2_hidden_key")) 
		{
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);

			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
			m_Key.SetActive (true);
			m_SuccessFunc.Invoke (2);
		}
	}

	public void Get_Item()
	{
		m_Collider.enabled = true;
		m_SuccessFunc.Invoke (1);
	}
}
