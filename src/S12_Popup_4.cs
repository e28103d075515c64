/*
 * Using "s2_Quill_2" on the first picture while it is shown consumes the item, swaps in the second
 * picture, reports index 0 and clears hint 7. The check on m_Ompicture_1 then blocks any repeat.
 */
using UnityEngine;

public class S12_Popup_4 : UI_Popup_Base 
{
	[SerializeField] private GameObject m_Ompicture_1;
	[SerializeField] private GameObject m_Ompicture_2;

	public void Use_Quill()
	{
		if (m_Ompicture_1.activeSelf && Inventory.Shared.IsUsingItem ("s2_Quill_2")) 
		{	
			SoundManager.GetInstance ().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);

			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);
			Inventory.Shared.RemoveUsingItem ();

			m_Ompicture_1.SetActive (false);
			m_Ompicture_2.SetActive (true);
			m_SuccessFunc.Invoke (0);

			Hint_Controller.GetInstance ().Set_HintClear (7);
		}
	}
}
