/*
 * One inventory slot whose state lives on its first child's SpriteRenderer. The child's GameObject
 * name holds the item name, with "Empty" meaning no item, and its sprite comes from
 * InGame_DataList. Clicks go to Inventory.Shared by slot index, to the normal or the secret list
 * depending on m_isSecret_Item.
 */
using UnityEngine;

public class Inven_Slot : MonoBehaviour {

	[HideInInspector]
	public int m_SlotIndex;

	public bool m_isSecret_Item = false;

	private SpriteRenderer m_ItemIcon;

	public bool m_isSelect = false;

	// Use this for initialization
	void Start () {

		Get_SpriteRenderer ();
	
	}

	void Get_SpriteRenderer () {
		if (m_ItemIcon == null) {
			// Fetched lazily, so methods that call this work before Start.
			m_ItemIcon = transform.GetChild (0).GetComponent<SpriteRenderer> ();
		}
	}

	public void Set_Item (string _itemName) {

		Get_SpriteRenderer ();

		m_isSelect = false;
		m_ItemIcon.gameObject.SetActive(true);
		m_ItemIcon.sprite = InGame_DataList.GetInstance().Get_InvenItem(_itemName);
		m_ItemIcon.name = _itemName;

	}

	public bool Get_IsEmpty () {
		
		Get_SpriteRenderer ();

		if (m_ItemIcon.name.Equals ("Empty"))
			return true;
		else
			return false;

	}

	public void Set_Empty () {
		Get_SpriteRenderer ();

		m_isSelect = false;
		m_ItemIcon.gameObject.SetActive(false);
		// Set_Empty fetches the icon first, so it does not rely on Start or an earlier
		// Set_Item having run.
		m_ItemIcon.name = "Empty";
	}

	public void Select_Item () {
		if (!m_isSecret_Item) {
			Inventory.Shared.SelectItem (m_SlotIndex);
		} else {
			Inventory.Shared.Select_SecrectItem (m_SlotIndex);
		}
	}


	public void UnSelect_Item () {
		m_isSelect = false;
	}


	public string Get_ItemName () {
		// Does not fetch the icon itself, so Start or another method must have run first.
		return m_ItemIcon.name;
	}



}
