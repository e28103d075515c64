/*
 * A one-time search spot: the first Find plays the Move trigger and a sound, then 0.3 seconds
 * later swaps this object's collider for the driver's, so later taps reach the driver.
 */
using UnityEngine;

public class S4_Pillow : Obj_ExistHidedItem 
{
	[SerializeField]
	private Animator m_Pillow;
	private bool m_isPillow_Check;

	[SerializeField]
	private Collider2D m_Driver;

	protected override bool IsCanFind()
	{
		return true;
	}

	public override void Find()
	{
		if (IsCanFind() == false) return;

		if(m_isPillow_Check == false)
		{
			m_isPillow_Check = true;

			m_Pillow.SetTrigger("Move");

			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

			Invoke("ShowDriver", 0.3f);
		}
	}

	void ShowDriver()
	{
		EnableCollider(false);
		m_Driver.enabled = true;
	}
}
