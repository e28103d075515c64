/*
 * Moves two papers aside on successive finds: the first triggers paper one, the second triggers
 * paper two and, 0.3 seconds later, calls EnableCollider(false) and turns on the m_Usim collider.
 * Later finds do nothing.
 */
using COMMON;
using UnityEngine;

/// <summary>
/// S2_Papers - 서류들 있는 공간
/// </summary>
public class S2_Papers : Obj_ExistHidedItem
{
	[SerializeField]
	private Animator			m_Paper_1;
	private bool				m_isPaper1_Check;
	[SerializeField]
	private Animator			m_Paper_2;
	private bool				m_isPaper2_Check;
	[SerializeField]
	private Collider2D			m_Usim;

	protected override bool IsCanFind()
	{
		return true;
	}

	public override void Find()
	{
		if (IsCanFind())
		{
			if (!m_isPaper1_Check)
			{
				m_isPaper1_Check = true;
				m_Paper_1.SetTrigger("Move");
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassButton);
			}
			else if (!m_isPaper2_Check)
			{
				m_isPaper2_Check = true;
				m_Paper_2.SetTrigger("Move");
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassButton);

				Invoke(nameof(ShowUsim), 0.3F);
			}
		}
	}

	private void ShowUsim()
	{
		EnableCollider(false);
		m_Usim.enabled = true;
	}
}
