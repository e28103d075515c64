/*
 * Reveals a secret door after three hammer hits. Each use of the "c2_hidden_hammer" item moves the
 * wall sprite one step forward. On the third hit the wall stops taking touches, and the door
 * object is activated and found. The hammer stays in the inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public class S16_SecretDoor : Obj_ExistHidedItem {

    [SerializeField] private SpriteRenderer m_SecretDoorSpriteRenderer = null;
    private int m_DoorCount = new int();
    [SerializeField] private Obj_Door m_SecretDoor = null;
    [SerializeField] private List<Sprite> m_SecretDoorSpriteList = new List<Sprite>();



    protected override bool IsCanFind()
    {
        if (Inventory.Shared.IsUsingItem("c2_hidden_hammer")) {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_35_s212);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
            m_DoorCount++;
            // After hit n, the sprite at index n-1 is shown, so the list needs at least three
            // sprites.
            m_SecretDoorSpriteRenderer.sprite = m_SecretDoorSpriteList[m_DoorCount - 1];
            if (m_DoorCount == 3) {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_36_s25);
                GetComponent<Collider2D>().enabled = false;
                m_SecretDoor.gameObject.SetActive(true);
                m_SecretDoor.Find();
                m_SecretDoor.Find();
            }
        }
        // Returns true whether or not the hammer was used, and Find does nothing further with the
        // result.
        return true;
    }


    public override void Find()
    {
        if(IsCanFind()) {

        }
    }

}
