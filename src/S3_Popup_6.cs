/*
 * Lets the held gear be placed into this popup, reporting success 1, and picked up again,
 * reporting success 2.
 */
using COMMON;
using UnityEngine;

public class S3_Popup_6 : UI_Popup_Base
{
	[SerializeField]
	private GameObject m_ItemGear;

	public void Set_Gear()
	{
		if (Inventory.Shared.IsUsingItem("s3_gear"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();
			this.m_ItemGear.SetActive(true);
			this.m_ItemGear.SendMessage("Reset_Item");
			this.m_SuccessFunc(1);
		}
	}

	public void Get_Gear()
	{
		this.m_SuccessFunc(2);
	}

	/// <summary>
	/// Restores the placed-gear state directly, calling Reset_Item on the Obj_Item component rather
	/// than by message, and reports success 1.
	/// </summary>
	public override void Set_Gimic(int _index = 0)
	{
		this.m_ItemGear.SetActive(true);
		this.m_ItemGear.GetComponent<Obj_Item>().Reset_Item();
		this.m_SuccessFunc(1);
	}
}
