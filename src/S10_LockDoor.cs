/*
 * Two-stage lock. While the screw is visible, a touch acts only when the "s10_driver" item is in
 * use, and then it removes the screw. Once the screw is gone, the next touch swaps the covers,
 * opens m_Popup and disables this object's collider so it cannot fire again. IsCanFind returns
 * true in every case.
 */
using UnityEngine;

public class S10_LockDoor : Obj_ExistHidedItem
{
	[SerializeField]
	private GameObject m_Screw;
	[SerializeField]
	private GameObject m_Cover_1;
	[SerializeField]
	private GameObject m_Cover_2;

	[SerializeField]
	private GameObject m_Popup;

	protected override bool IsCanFind()
	{
		// 나사가 있으면
		if(m_Screw.activeSelf)
		{
			// 드라이버를 사용 중이면
			if (Inventory.Shared.IsUsingItem("s10_driver"))
			{
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassOpen);
				TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false); 
				Hint_Controller.GetInstance().Set_HintClear(1);
				m_Screw.SetActive(false);
			}
		}
		else
		{
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_WardrobeOpen);

			m_Cover_1.SetActive(false);
			m_Cover_2.SetActive(true);
			m_Popup.SetActive(true);
			GetComponent<Collider2D>().enabled = false;
		}

		return true;
	}

	public override void Find()
	{
		if (IsCanFind())
		{

		}
	}
}
