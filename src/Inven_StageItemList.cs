/*
 * Holds two inspector-filled sprite lists and has no behaviour of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inven_StageItemList : MonoBehaviour {

	public List<Sprite> m_ItemSpriteList = new List<Sprite>();

	public List<Sprite> m_ObservItemSpriteList = new List<Sprite>();

	// Use this for initialization
	void Start () {
	
	}
	

}
