/*
 * Two nails must be pulled with the "s2_hammer" item, and each one gives an "s2_nail" item. Once
 * both nails are out, the cover's collider is enabled. CoverOpen then hides the cover, swaps both
 * locked visuals for open ones and shows two items. CoverOpen reports index 0 to m_SuccessFunc,
 * while Get_Item_1 and Get_Item_2 only report 1 and 2.
 */
using UnityEngine;

public class S12_Popup_1 : UI_Popup_Base
{
	[SerializeField] private Collider2D m_CoverCollider;

	[SerializeField] private GameObject m_Nail_1;
	[SerializeField] private GameObject m_Nail_2;

	[SerializeField] private GameObject m_NailLock_1;
	[SerializeField] private GameObject m_NailLock_2;
	[SerializeField] private GameObject m_NailOpen_1;
	[SerializeField] private GameObject m_NailOpen_2;

	[SerializeField] private GameObject m_Item_1;
	[SerializeField] private GameObject m_Item_2;

	public void Use_Nail_1()
	{
		if (m_Nail_1.activeSelf && Inventory.Shared.IsUsingItem ("s2_hammer")) 
		{	
			SoundManager.GetInstance ().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);

			// The hammer is not removed here, so it stays in use for the second nail.
			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);

			UI_GetItem.GetInstance ().Set_Get_Item ("s2_nail");

			m_Nail_1.SetActive (false);

			CoverCheck ();
		}
	}

	public void Use_Nail_2()
	{
		if (m_Nail_2.activeSelf && Inventory.Shared.IsUsingItem ("s2_hammer")) 
		{
			SoundManager.GetInstance ().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);

			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);

			UI_GetItem.GetInstance ().Set_Get_Item ("s2_nail");

			m_Nail_2.SetActive (false);

			CoverCheck ();
		}
	}

	private void CoverCheck()
	{
		// Both nails must be gone before the cover becomes touchable. Pulling only one nail leaves
		// the collider as it is.
		if (!m_Nail_1.activeSelf && !m_Nail_2.activeSelf) 
		{
			Hint_Controller.GetInstance ().Set_HintClear (2);
			m_CoverCollider.enabled = true;
		}
	}

	public void CoverOpen()
	{
		SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_PassLock);

		m_CoverCollider.gameObject.SetActive (false);

		m_NailLock_1.SetActive (false);
		m_NailLock_2.SetActive (false);
		m_NailOpen_1.SetActive (true);
		m_NailOpen_2.SetActive (true);
		m_Item_1.SetActive (true);
		m_Item_2.SetActive (true);

		m_SuccessFunc.Invoke (0);
	}

	public void Get_Item_1()
	{
		m_SuccessFunc.Invoke (1);
	}

	public void Get_Item_2()
	{
		m_SuccessFunc.Invoke (2);
	}
}
