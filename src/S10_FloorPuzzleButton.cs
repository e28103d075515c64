/*
 * One button of the floor puzzle: unless the shared m_isPopupAni flag is set, each touch holds
 * that flag, shows the highlight sprite for 0.2 s and forwards m_Index to
 * S10_FloorPuzzle.Set_Index; LightEnd then restores the normal sprite and clears the flag.
 */
using UnityEngine;

public class S10_FloorPuzzleButton : Obj_ExistHidedItem
{
	[SerializeField]
	private	int m_Index;

	[SerializeField]
	private Sprite m_ButtonNormal;

	[SerializeField]
	private Sprite m_ButtonHighlight;

	[SerializeField]
	private SpriteRenderer m_ButtonSprite;

	[SerializeField]
	private S10_FloorPuzzle m_S10_FloorPuzzle;

	protected override bool IsCanFind()
	{

		if(COMMON.Common.Shared.m_isPopupAni)
		{
			return false;
		}
		COMMON.Common.Shared.m_isPopupAni = true;
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLock_UsePandent);
		m_ButtonSprite.sprite = m_ButtonHighlight;
		Invoke("LightEnd", 0.2f);
		m_S10_FloorPuzzle.Set_Index(m_Index);

		return true;
	}

	private void LightEnd()
	{
		m_ButtonSprite.sprite = m_ButtonNormal;
		COMMON.Common.Shared.m_isPopupAni = false;
	}

	public override void Find()
	{
		if (IsCanFind())
		{

		}
	}
}
