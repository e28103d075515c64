/*
 * Reacts to the item in use when the clown is tapped in its first pose. The chain or the first
 * iron ball switches to the second pose and shows that item again. The second iron ball opens the
 * third pose, shows its item and may show a secret item. Get_Clown_2_Item undoes the second pose
 * so another try is possible. IsCanFind returns true on every path; its side effects do the work,
 * and Find only calls it.
 */
using UnityEngine;
using COMMON;

public class S13_Clown : Obj_ExistHidedItem
{
    [SerializeField] private Collider2D m_Collider2D;
    [SerializeField] private GameObject m_Clown_1;
    [SerializeField] private GameObject m_Clown_2;
    [SerializeField] private GameObject m_Clown_3;
    [SerializeField] private GameObject m_Clown_3_Open;

    [SerializeField] private GameObject m_Item_Secret;
    [SerializeField] private GameObject m_Item_Chain;
    [SerializeField] private GameObject m_Item_Ironball_1;
    [SerializeField] private GameObject m_Item_Ironball_2;

    protected override bool IsCanFind()
    {
        // Only the first pose accepts items; in the second or third pose a tap changes nothing.
        if(m_Clown_1.activeSelf)
        {
            if(Inventory.Shared.IsUsingItem("s3_chain"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                Inventory.Shared.RemoveUsingItem();
                m_Clown_1.SetActive(false);
                m_Clown_2.SetActive(true);
                m_Item_Chain.SetActive(true);
                // The item object is sent a Reset_Item message so it can be collected again.
                m_Item_Chain.SendMessage("Reset_Item");
                // The clown's collider is turned off while the returned item is shown, so the
                // clown can't be tapped over it.
                m_Collider2D.enabled = false;
            }
            else if (Inventory.Shared.IsUsingItem("s3_ironball_1"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                Inventory.Shared.RemoveUsingItem();
                m_Clown_1.SetActive(false);
                m_Clown_2.SetActive(true);
                m_Item_Ironball_1.SetActive(true);
                m_Item_Ironball_1.SendMessage("Reset_Item");
                m_Collider2D.enabled = false;
            }
            else if(Inventory.Shared.IsUsingItem("s3_ironball_2"))
            {
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);
                SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorOpen);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName());
                Inventory.Shared.RemoveUsingItem();
                m_Clown_1.SetActive(false);
                m_Clown_3.SetActive(true);
                m_Item_Ironball_2.SetActive(true);
                m_Item_Ironball_2.SendMessage("Reset_Item");
                m_Clown_3_Open.SetActive(true);

                // The secret item appears only when the data manager holds no value under this
                // key.
                if (DataManager.Shard.Load_Data("Chapter_2_Stage_3_GetSecretItem") == null)
                    m_Item_Secret.SetActive(true);
                else
                    m_Item_Secret.SetActive(false);

                m_Collider2D.enabled = false;
            }
        }

        return true;
    }

    public void Get_Clown_2_Item()
    {
        // Restores the first pose and turns the collider back on. The third pose and its items are
        // left as they are.
        m_Clown_1.SetActive(true);
        m_Clown_2.SetActive(false);
        m_Item_Chain.SetActive(false);
        m_Item_Ironball_1.SetActive(false);
        m_Collider2D.enabled = true;
    }

    public override void Find()
    {
        if (IsCanFind())
        {

        }
    }
}
