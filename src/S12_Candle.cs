/*
 * When this object is touched with "s2_candle" in use, the item is consumed, m_Candle_1 appears
 * and hint 9 is cleared. The object's own collider is then turned off, so it takes no further
 * touches.
 */
using UnityEngine;

public class S12_Candle : Obj_ExistHidedItem
{
	[SerializeField] private GameObject m_Candle_1;

	protected override bool IsCanFind()
	{
		if (Inventory.Shared.IsUsingItem ("s2_candle")) 
		{
			SoundManager.GetInstance ().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
			SoundManager.GetInstance ().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);

			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), false);
			Inventory.Shared.RemoveUsingItem ();

			m_Candle_1.SetActive (true);
			GetComponent<Collider2D> ().enabled = false;

			Hint_Controller.GetInstance ().Set_HintClear (9);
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
