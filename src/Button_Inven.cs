/*
 * Shrinks the use-item transform to 0.9 scale on press and restores 1 on release, only while the
 * Spine use-item animation is active.
 */
using UnityEngine;

public class Button_Inven : MonoBehaviour {
	[SerializeField]
	GameObject m_Spine_UseItemAni = null;
	[SerializeField]
	Transform m_UseItem = null;
	public void UseItemState_Press()
	{
		if(m_Spine_UseItemAni.activeSelf) {
			m_UseItem.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
	}

	public void UseItemState_Release()
	{
		if(m_Spine_UseItemAni.activeSelf) {
			m_UseItem.localScale = new Vector3(1f, 1f, 1f);
		}
	}
}
