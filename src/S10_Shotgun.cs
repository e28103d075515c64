/*
 * A lock that opens with the key item. On the first touch with the key, IsCanFind consumes the key
 * and unlocks but still returns false, so a second touch is needed. Find then swaps the lock
 * visuals, turns off this collider and turns on the gun's collider.
 */
using COMMON;
using UnityEngine;

public class S10_Shotgun : Obj_ExistHidedItem
{
	[SerializeField]
	private Collider2D m_GunCollider;

	[SerializeField]
	private GameObject m_Lock_1;

	[SerializeField]
	private GameObject m_Lock_2;

	private bool m_isLock = true;

	protected override bool IsCanFind()
	{
		if (m_isLock)
		{
			if (Inventory.Shared.IsUsingItem("s10_key"))
			{
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Success);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
				m_isLock = false;
				Inventory.Shared.RemoveUsingItem();
			}
			return false;
		}
		return true;
	}

	public override void Find()
	{
		// Checking m_Lock_1.activeSelf keeps the swap from running twice.
		if (IsCanFind() && m_Lock_1.activeSelf)
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);
			m_Lock_1.SetActive(false);
			m_Lock_2.SetActive(true);
			GetComponent<Collider2D>().enabled = false;
			m_GunCollider.enabled = true;
		}
	}
}
