/*
 * Runs the inventory popup, with a normal and a secret list of Inven_Slot and the Use, Combine and
 * Dismantle buttons. A slot click goes through SelectItem or Select_SecrectItem, which mark the
 * slot, place a select effect on it and append it to m_SelectItemList; Set_ButtonCheck then picks
 * the buttons and preview sprites from that list. Combine and Dismantle look up results in
 * InGame_DataList and play an animation. After 0.5 s they empty the used slots, compact the normal
 * slots with Sort and hand the results to UI_GetItem. Use stores the selected slot in m_UseItem,
 * which IsUsingItem and Get_UsingItemName report and RemoveUsingItem clears.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public class Inventory : UI_Popup_Base {

	/// <summary>
	/// Set in Awake; the last Inventory to wake becomes Shared.
	/// </summary>
	private static Inventory m_Instance = null;

	public SkeletonAnimation m_Spine_Back;

	public List<Inven_Slot> m_SlotList = new List<Inven_Slot>();
	public List<Inven_Slot> m_SecretSlotList = new List<Inven_Slot>();

	[HideInInspector]
	public List<Inven_Slot> m_SelectItemList = new List<Inven_Slot>();

	/// <summary>
	/// Slot equipped through the Use button, or null. Sort moves this reference along with its
	/// item.
	/// </summary>
	private Inven_Slot m_UseItem;

	public List<GameObject> m_SelectEffectList = new List<GameObject>();
	private List<SkeletonAnimation> m_SelectEffectSkeletonList = new List<SkeletonAnimation> ();
	/// <summary>
	/// Next free select effect; equals the number of picks since the last AllUnselectItem.
	/// </summary>
	private int m_SelectEffectIndex = 0;

	public GameObject m_Button_Use;
	public GameObject m_Button_Com;
	public GameObject m_Button_Dis;

	public Animator m_BigSelectDismantleAni;
	public SpriteRenderer m_BigSelectItem;

	public Animator m_SmallSelectCombineAni;
	public SpriteRenderer m_SmallSelectItem_1;
	public SpriteRenderer m_SmallSelectItem_2;

	// Use Case...
	public UI2DSprite m_InvenButtonUI2DSprite;
	public GameObject m_UseItemAni;
	public SpriteRenderer m_UseItemImage;

	/// <summary>
	/// Blocks Combine and Dismantle clicks during the 0.5 s before their results apply.
	/// </summary>
	bool m_isAni = false;

	/// <summary>
	/// This flag and the next keep a selection within one list: picking from the other list first
	/// clears everything.
	/// </summary>
	bool m_isItemSelect = false;

	bool m_isSecretItemSelect = false;


	void OnDestroy() {
		m_Spine_Back = null;
	}

	public static Inventory Shared
	{
		get { return m_Instance; }
	}

	// Use this for initialization
	void Awake () {
		m_Instance = this;
	
		// Slot indices follow list order, so the inspector order decides which index each slot
		// reports.
		for (int i=0; i<m_SlotList.Count; i++) {
			m_SlotList[i].m_SlotIndex = i;
		}

		for (int i=0; i<m_SecretSlotList.Count; i++) {
			m_SecretSlotList[i].m_SlotIndex = i;
		}

		for (int i=0; i<m_SelectEffectList.Count; i++) {
			m_SelectEffectSkeletonList.Add(m_SelectEffectList[i].GetComponent<SkeletonAnimation>());
		}

	}

	public void Show_Inven () {
		// Switching to <None> first makes ani_inv_back_1 start again even if it was already set.
		m_Spine_Back.AnimationName = "<None>";
		m_Spine_Back.AnimationName = "ani_inv_back_1";
	}

	public override void Pop_Hide_Popup () {

		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Big_Popup);
		m_Spine_Back.AnimationName = "ani_inv_back_2";
		base.Pop_Hide_Popup ();
	}

	public override void Show_Popup () {
		
		if (COMMON.Common.Shared.m_isPopupAni)
			return;
		
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Big_Popup);


		// Each open starts with nothing selected and all buttons hidden.
		AllUnselectItem();

		this.transform.GetChild(0).gameObject.SetActive(true);

		if( m_PopupAni == null )
			m_PopupAni = GetComponent<Animator>();
		
		if( m_PopupAni != null ) {
			m_PopupAni.SetTrigger("Show");			
		}


        AndroidButton_Manager.GetInstance().PushState(this.gameObject);
	}

	public override void Hide_Popup_End () {
		COMMON.Common.Shared.m_isPopupAni = false;
		_isAni = false;
		this.transform.GetChild(0).gameObject.SetActive(false);
	}
	public void Add_Item (string _itemName) {

		// Some pickups in given stages also clear a hint; for example, s9_magnet_2 in stage 19
		// clears hint 1.
		switch (InGameManager.CurStage) {
		case 14:
			if(_itemName.Equals("s4_lever")){
				Hint_Controller.GetInstance().Set_HintClear(4);
			}
			break;
		case 16:
			if(_itemName.Equals("s6_bottle_2")){
				Hint_Controller.GetInstance().Set_HintClear(8);
			}
			break;
		case 17:
			if(_itemName.Equals("s7_1_key")){
				Hint_Controller.GetInstance().Set_HintClear(1);
			}
			break;
		case 19:
			if(_itemName.Equals("s9_magnet")){
				Hint_Controller.GetInstance().Set_HintClear(0);
			}
			else if(_itemName.Equals("s9_magnet_2")){
				Hint_Controller.GetInstance().Set_HintClear(1);
			}
			else if(_itemName.Equals("s9_tube_1")){
				Hint_Controller.GetInstance().Set_HintClear(9);
			}
			break;
		case 20:
			if(_itemName.Equals("s10_necklace")){
				Hint_Controller.GetInstance().Set_HintClear(1);
			}
			else if(_itemName.Equals("s10_chip")){
				Hint_Controller.GetInstance().Set_HintClear(3);
			}
			break;
		}


		// The item goes into the first empty normal slot; if every slot is full, nothing is
		// stored.
		for (int i=0; i<m_SlotList.Count; i++) {
			if(m_SlotList[i].Get_IsEmpty()) {
				m_SlotList[i].Set_Item(_itemName);
				break;
			}
		}
	}

	public void Add_SecretItem (string _itemName, int _serectIndex) {
		// Secret items go to the index the caller gives, replacing whatever is there.
		m_SecretSlotList [_serectIndex].Set_Item (_itemName);
	}

	public void SelectItem(int _slotNum) {

		// A normal-slot click after a secret selection first clears everything.
		if (m_isSecretItemSelect) {
			AllUnselectItem ();
			m_isSecretItemSelect = false;
		}

		if (!m_SlotList [_slotNum].Get_IsEmpty ()) {

			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_ItemSelect);

			// With 2 effects, the first pick uses index 0 and the second index 1. A third pick
			// finds 2 + 1 > 2 and clears the selection instead, as does re-clicking a selected
			// slot.
			if ((m_SelectEffectIndex + 1) > m_SelectEffectList.Count)
			{
				AllUnselectItem ();
				return;
			}

			if(m_SlotList[_slotNum].m_isSelect) {
				AllUnselectItem();
				return;
			}

			m_SelectEffectList[m_SelectEffectIndex].SetActive(true);

			m_SlotList [_slotNum].m_isSelect = true;
			m_SelectEffectList[m_SelectEffectIndex].transform.position = m_SlotList[_slotNum].transform.position;
			// Playing Spine Ani
			for (int i=0; i<m_SelectEffectSkeletonList.Count; i++) {
				// Every active effect restarts ani_select, so all effects play in step.
				if(m_SelectEffectList[i].activeSelf) {
					m_SelectEffectSkeletonList[i].AnimationName = "<None>";
					m_SelectEffectSkeletonList[i].AnimationName = "ani_select";		
				}
			}


			Add_SelectedItem(m_SlotList[_slotNum]);

			m_isItemSelect = true;
			// Passing true skips the rebuild in Get_SelectedItem, because the list was just
			// appended.
			Set_ButtonCheck (true);



			m_SelectEffectIndex++;

		}
	}

	public void Select_SecrectItem(int _slotNum) {

		if (m_isItemSelect) {
			AllUnselectItem ();
			m_isItemSelect = false;
		}

		if (!m_SecretSlotList [_slotNum].Get_IsEmpty ()) {

			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_ItemSelect);

			// With 2 effects, the first pick passes (0 + 1 > 1 is false) and the second clears
			// everything (1 + 1 > 1), so a secret selection holds one item.
			if ((m_SelectEffectIndex + 1) > (m_SelectEffectList.Count-1) )
			{
				AllUnselectItem ();
				return;
			}

			if(m_SecretSlotList[_slotNum].m_isSelect) {
				AllUnselectItem();
				return;
			}
			
			m_SelectEffectList[m_SelectEffectIndex].SetActive(true);
			
			m_SecretSlotList [_slotNum].m_isSelect = true;
			m_SelectEffectList[m_SelectEffectIndex].transform.position = m_SecretSlotList[_slotNum].transform.position;
			// Playing Spine Ani
			for (int i=0; i<m_SelectEffectSkeletonList.Count; i++) {
				if(m_SelectEffectList[i].activeSelf) {
					m_SelectEffectSkeletonList[i].AnimationName = "<None>";
					m_SelectEffectSkeletonList[i].AnimationName = "ani_select";		
				}
			}
			
			
			Add_SelectedItem(m_SecretSlotList[_slotNum]);
			
			m_isSecretItemSelect = true;
			Set_ButtonCheck (true);
			
			m_SelectEffectIndex++;
			
		}
	}

	public void Set_ButtonCheck (bool _isSelectItemChecked = false) {

		if (!_isSelectItemChecked)
			Get_SelectedItem ();

		// A secret selection shows only Use, with the large preview.
		if (m_isSecretItemSelect && m_SelectItemList.Count == 1) {
			// 아이템을 1개만 선택했으면 [사용], 버튼을 보여준다
			m_Button_Use.SetActive(true);
			m_Button_Com.SetActive(false);
			m_Button_Dis.SetActive(false);

			m_BigSelectItem.gameObject.SetActive(true);
			m_BigSelectItem.sprite = InGame_DataList.GetInstance().Get_ObservItem (m_SelectItemList[0].Get_ItemName());
			m_SmallSelectItem_1.gameObject.SetActive(false);
			m_SmallSelectItem_2.gameObject.SetActive(false);

		} else {

			// One normal item shows Use and Dismantle with a large preview; two or more show
			// Combine with small previews of the first two; none hides everything.
			if(m_SelectItemList.Count == 1) {
				// 아이템을 1개만 선택했으면 [사용], [분해] 버튼을 보여준다
				m_Button_Use.SetActive(true);
				m_Button_Com.SetActive(false);
				m_Button_Dis.SetActive(true);

				m_BigSelectItem.gameObject.SetActive(true);
				m_BigSelectItem.sprite = InGame_DataList.GetInstance().Get_ObservItem (m_SelectItemList[0].Get_ItemName());
				m_SmallSelectItem_1.gameObject.SetActive(false);
				m_SmallSelectItem_2.gameObject.SetActive(false);

			} else if(m_SelectItemList.Count > 1) {
				// 아이템을 2개 선택했으면 [조합] 버튼을 보여준다

				m_Button_Use.SetActive(false);
				m_Button_Com.SetActive(true);
				m_Button_Dis.SetActive(false);

				m_BigSelectItem.gameObject.SetActive(false);
				m_SmallSelectItem_1.gameObject.SetActive(true);
				m_SmallSelectItem_2.gameObject.SetActive(true);

				m_SmallSelectItem_1.sprite = InGame_DataList.GetInstance().Get_ObservItem (m_SelectItemList[0].Get_ItemName());
				m_SmallSelectItem_2.sprite = InGame_DataList.GetInstance().Get_ObservItem (m_SelectItemList[1].Get_ItemName());

			} else {
				// 아이템을 선택을 안했으면 버튼 Off
				m_Button_Use.SetActive(false);
				m_Button_Com.SetActive(false);
				m_Button_Dis.SetActive(false);

				m_BigSelectItem.gameObject.SetActive(false);
				m_SmallSelectItem_1.gameObject.SetActive(false);
				m_SmallSelectItem_2.gameObject.SetActive(false);
			}

		}

	}

	public void AllUnselectItem () {
		
		m_SelectItemList.Clear();
		m_SelectEffectIndex = 0;

		for (int i=0; i<m_SelectEffectList.Count; i++) {
			m_SelectEffectList[i].SetActive(false);
		}

		for (int i=0; i<m_SlotList.Count; i++) {
			m_SlotList[i].UnSelect_Item();
		}

		for (int i=0; i<m_SecretSlotList.Count; i++) {
			m_SecretSlotList[i].UnSelect_Item();
		}

		// Called without the flag, so the list is rebuilt from the now-cleared slot flags and
		// every button hides.
		Set_ButtonCheck ();
		
	}

	public void Set_SelectedItemEmpty () {
		m_SelectItemList.Clear ();
	}

	/// <summary>
	/// Rebuilds the list from slot m_isSelect flags, in slot order rather than click order,
	/// scanning only the list of the current selection kind.
	/// </summary>
	public void Get_SelectedItem () {

		m_SelectItemList.Clear ();

		if (!m_isSecretItemSelect) {
			for (int i=0; i<m_SlotList.Count; i++) {
				if (m_SlotList [i].m_isSelect) {
					m_SelectItemList.Add (m_SlotList [i]);
				}
			}
		} else {
			for (int i=0; i<m_SecretSlotList.Count; i++) {
				if (m_SecretSlotList [i].m_isSelect) {
					m_SelectItemList.Add (m_SecretSlotList [i]);
				}
			}
		}

	}

	public void Add_SelectedItem (Inven_Slot _selectedItem) {
		m_SelectItemList.Add (_selectedItem);
	}


	string resultItemName;
	string[] resultItemNames;

	public void Click_CombineButton () {

		if (m_isAni)
			return;

		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

		Get_SelectedItem ();

		string[] _itemName = new string[m_SelectItemList.Count];

		for (int i=0; i<m_SelectItemList.Count; i++) {
			_itemName[i] = m_SelectItemList[i].Get_ItemName();
		}

		// Data Check
		resultItemName = InGame_DataList.GetInstance ().GetCombineData_resultItem (_itemName);

		// An empty result name means no combination: the selection is cleared and no animation
		// plays.
		if (resultItemName.Equals (string.Empty)) {
			AllUnselectItem ();
			return;
		}

		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_ItemComAndDis);

		m_isAni = true;

		m_SmallSelectCombineAni.SetTrigger ("Combine");

		// Results apply after 0.5 s so the animation plays first; resultItemName carries the
		// result across the delay.
		Invoke ("Set_CombineEnd", 0.5f);

	}

	void Set_CombineEnd () {

		for (int i=0; i<m_SelectItemList.Count; i++) {

			// An equipped item used up by combining is unequipped first.
			if(m_UseItem == m_SelectItemList[i]) {
				CancelUseItem();
				m_UseItem = null;
			}

			switch (InGameManager.CurStage) {
				
			// In stage 15 every ingredient is emptied, and s5_battery_1 also clears hint 5.
			// Elsewhere s10_driver stays in its slot and clears hint 6, and all other ingredients
			// are emptied.
			case 15:
				if(m_SelectItemList [i].Get_ItemName().Equals("s5_battery_1")){
					Hint_Controller.GetInstance().Set_HintClear(5);
					m_SelectItemList [i].Set_Empty();
				}
				else {
					m_SelectItemList [i].Set_Empty();
				}
				break;
				
			default:
				if(!m_SelectItemList [i].Get_ItemName().Equals("s10_driver")){
					m_SelectItemList [i].Set_Empty();
				}
				else {
					Hint_Controller.GetInstance().Set_HintClear(6);
				}
				break;
			}

	
		}

		// Sort ends with AllUnselectItem, so the selection is cleared before the result popup
		// opens.
		Sort ();

		UI_GetItem.GetInstance ().Set_Get_InvenItem (resultItemName);

		m_isAni = false;
	}

	/// <summary>
	/// Moves items toward the front: each empty slot takes the next filled slot's item, so [A,
	/// Empty, Empty, B] becomes [A, B, Empty, Empty]. m_UseItem follows its moved item, and secret
	/// slots are untouched.
	/// </summary>
	void Sort () {

		for (int i=0; i<m_SlotList.Count; i++) {
			
			if(m_SlotList[i].Get_IsEmpty()) {
				
				for (int j=i+1; j<m_SlotList.Count; j++) {
					
					if(!m_SlotList[j].Get_IsEmpty()){
						
						m_SlotList[i].Set_Item(m_SlotList[j].Get_ItemName());
						m_SlotList[j].Set_Empty();
						if(m_UseItem == m_SlotList[j])
							m_UseItem = m_SlotList[i];
						
						break;
						
						
					}
				}
			}
		}
		
		AllUnselectItem ();
		
	}

	public void Click_DismantleButton () {

		if (m_isAni)
			return;

		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

		Get_SelectedItem ();

		// Reads only the first selected item; Dismantle is offered only when exactly one item is
		// selected.
		string _itemName = m_SelectItemList [0].Get_ItemName ();

		// Data Check
		if (InGame_DataList.GetInstance ().IsExistDismantleData (_itemName)) {

			// Dismantle data is a comma-separated list of result item names.
			resultItemNames = InGame_DataList.GetInstance ().GetDismantleData_resultItem (_itemName).Split(',');

			if (resultItemNames.Length > 0) {

				SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_ItemComAndDis);

				m_isAni = true;

				m_BigSelectDismantleAni.SetTrigger ("Dismantle");
				
				Invoke ("Set_DismantleEnd", 0.5f);
			}

		} else {
			AllUnselectItem ();
		}
	}
	
	void Set_DismantleEnd () {

		// The slot is unequipped if needed and emptied before Sort compacts the list.
		if(m_UseItem == m_SelectItemList [0]) {
			CancelUseItem();
			m_UseItem = null;
		}

		m_SelectItemList [0].Set_Empty ();

		Sort ();

		List<string> _resultList = new List<string>();

		for (int i=0; i<resultItemNames.Length; i++) {
			_resultList.Add(resultItemNames[i]);
		}

		if (_resultList.Count > 0) {
			UI_GetItem.GetInstance ().Set_Get_InvenItem (_resultList);
		}

		m_isAni = false;

	}

	public bool IsExistUsingItem () {
		if (m_UseItem == null) {			
			return false;
		}
		
		return true;
	}

	public bool IsUsingItem(string itemName) {
		if(IsExistUsingItem()) {
			return m_UseItem.Get_ItemName().Equals(itemName);
		}
		return false;
	}
	
	public void RemoveUsingItem() {
		// Expects an equipped item: unequips it, empties its slot and compacts the slots.
		CancelUseItem();
		m_UseItem.Set_Empty();
		m_UseItem = null;
		
		Sort();
	}
	
	public string Get_UsingItemName() {
		if(m_UseItem != null) {
			return m_UseItem.Get_ItemName();
		}
		
		// Returns null rather than an empty string when nothing is equipped.
		return null;
	}
	// Use Case

	public void UseItem(vv_Handler effectHandler) {

		// Equips the first slot still flagged as selected and calls the handler once; with nothing
		// selected, the handler is not called.
		for (int i=0; i<m_SelectItemList.Count; i++) {

			if(m_SelectItemList[i].m_isSelect) {

				// Use Item to Show Effect to Player...
				m_UseItem = m_SelectItemList[i];

				effectHandler.Invoke();

				break;
			}
		}
	}

	public void Click_UseButton () {

		// 사용버튼을 누르면 해당아이템이 사용 가능한 Stage에서 사용된다.

		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

		// Equips the item and shows its effect before the popup closes.
		UseItem (new vv_Handler (ShowEquipItem));

		InGameManager.GetInstance ().Popup_Close ();

	}



	void ShowEquipItem (){

		// 인벤토리 버튼쪽에 이펙트 시작...
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 0.01f);
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 0.01f);
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().pressed = new Color (1, 1, 1, 0.01f);
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().disabledColor = new Color (1, 1, 1, 0.01f);
		// 사용 아이템을 보여준다.
		m_UseItemAni.SetActive(true);
		m_UseItemImage.sprite = InGame_DataList.GetInstance().Get_InvenItem (m_UseItem.Get_ItemName());
		// The effect image's name mirrors the equipped item's name; CancelUseItem sets it back to
		// Empty.
		m_UseItemImage.name = m_UseItem.Get_ItemName();



	}

	void CancelUseItem () {

		// 인벤토리 버튼에 있는 이펙트 취소...
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().defaultColor = new Color (1, 1, 1, 1);
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().hover = new Color (1, 1, 1, 1);
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().pressed = new Color (1, 1, 1, 1);
		m_InvenButtonUI2DSprite.GetComponent<UIButton> ().disabledColor = new Color (1, 1, 1, 1);
		// 사용아이템을 치운다.
		m_UseItemAni.SetActive(false);
		m_UseItemImage.name = "Empty";

	}

}
