/*
 * Item-get popup that shows an item, adds it to the inventory and plays Spine animations. It has
 * three entry points: a normal item, inventory items (one or a batch) and a secret item.
 * Set_Get_ItemEnd closes each of these. It decides which flow is running from the current
 * m_SpineGet animation name: "ani_item_3" for inventory, "ani_item_5" for secret, anything else
 * for normal. For a batch, each End call shows the next item until the list runs out. Touch
 * blocking and Common.Shared.m_isPopupAni are set when an item is shown and cleared 0.33 seconds
 * after the closing End call.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;
using Spine.Unity;

public class UI_GetItem : MonoBehaviour
{
    private static UI_GetItem instance = null;
    [SerializeField]
    private UI2DSprite m_Image;
    [SerializeField]
    private SkeletonAnimation m_SpineGet;
    [SerializeField]
    private SkeletonAnimation m_SpineItemGet_InvenButton;
    [SerializeField]
    private BoxCollider2D m_Collider;
    [SerializeField]
    private BoxCollider2D m_CloseCollider;
    [SerializeField]
    private Inventory m_Inventory;

    private List<string> m_itemNameList = new List<string>();
    private int m_itemNameListIndex = 0;

    private Animator m_Animator;
    /// <summary>
    /// Finds the instance in the scene on first use and caches it. If none is found it logs an
    /// error and returns null.
    /// </summary>
    public static UI_GetItem GetInstance()
    {
        if(!instance)
        {
            instance = FindObjectOfType(typeof(UI_GetItem)) as UI_GetItem;

            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }
    private void Start()
    {
        m_Animator = GetComponent<Animator>();
    }
    public void Set_Get_Item(string _itemName)
    {
        // The flag and touch block stay on until Disable_Collider runs after Set_Get_ItemEnd.
        Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemGet);
        TouchController.GetInstance().IsNoTouch = true;
        m_Image.sprite2D = InGame_DataList.GetInstance().Get_ObservItem(_itemName);
        // The image is sized to the sprite's texture rectangle.
        m_Image.width = (int)m_Image.sprite2D.textureRect.width;
        m_Image.height = (int)m_Image.sprite2D.textureRect.height;
        m_Image.gameObject.SetActive(true);
        m_Animator.SetTrigger("Show");
        m_SpineGet.gameObject.SetActive(true);
        // Setting "<None>" first makes the next name count as a change, so the animation starts
        // over even if the same name was already set.
        m_SpineGet.AnimationName = "<None>";
        m_SpineGet.AnimationName = "ani_item_1";

        m_Inventory.Add_Item(_itemName);
        // The close collider turns on 0.3 seconds after the item appears.
        Invoke("Enable_CloseCollider", 0.3f);
        Enable_Collider();
    }
    void Enable_Collider()
    {
    }
    void Enable_CloseCollider()
    {
        m_CloseCollider.enabled = true;
    }
    void Disable_Collider()
    {
        TouchController.GetInstance().IsNoTouch = false;
        Common.Shared.m_isPopupAni = false;
    }
    public void Set_Get_ItemEnd()
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemPut);
        Common.Shared.m_isPopupAni = true;
        // The current animation name identifies the flow. "ani_item_3" goes to the batch handler
        // and stays open while items remain. "ani_item_5" closes the secret flow. Any other name
        // closes the normal flow.
        if (m_SpineGet.AnimationName.Equals("ani_item_3"))
        {
            Set_Get_InvenItemEnd();
        }
        else if(m_SpineGet.AnimationName.Equals("ani_item_5"))
        {
            m_Animator.SetTrigger("Hide");
            m_Collider.enabled = false;
            m_CloseCollider.enabled = false;
            Set_Get_SecretItemEnd();
        }
        else
        {
            m_Animator.SetTrigger("Hide");
            m_Collider.enabled = false;
            m_CloseCollider.enabled = false;
            m_Image.gameObject.SetActive(false);
            m_SpineGet.AnimationName = "ani_item_2";
            m_SpineItemGet_InvenButton.gameObject.SetActive(true);
            m_SpineItemGet_InvenButton.AnimationName = "<None>";
            m_SpineItemGet_InvenButton.AnimationName = "ani_item2";
        }
        // Runs on every branch, including an inventory batch that still has items left.
        Invoke("Disable_Collider", 0.33f);
    }

    public void Set_Get_InvenItem(string _itemName)
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemGet);
        m_Image.sprite2D = InGame_DataList.GetInstance().Get_ObservItem(_itemName);
        m_Image.width = (int)m_Image.sprite2D.textureRect.width;
        m_Image.height = (int)m_Image.sprite2D.textureRect.height;
        m_Image.gameObject.SetActive(true);
        m_Animator.SetTrigger("Show");
        m_SpineGet.gameObject.SetActive(true);
        m_SpineGet.AnimationName = "<None>";
        m_SpineGet.AnimationName = "ani_item_3";

        m_Inventory.Add_Item(_itemName);
        Invoke("Enable_CloseCollider", 0.3f);
        Enable_Collider();
    }
    /// <summary>
    /// Needs at least one name, because entry 0 is read at once. The list passed in is kept by
    /// reference, and its first item is shown with the index moving to 1.
    /// </summary>
    public void Set_Get_InvenItem(List<string> _itemNameList)
    {
        m_itemNameList.Clear();
        m_itemNameListIndex = 0;
        m_itemNameList = _itemNameList;
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemGet);
        m_Image.sprite2D = InGame_DataList.GetInstance().Get_ObservItem(m_itemNameList[m_itemNameListIndex]);
        m_Image.width = (int)m_Image.sprite2D.textureRect.width;
        m_Image.height = (int)m_Image.sprite2D.textureRect.height;
        m_Image.gameObject.SetActive(true);
        m_Animator.SetTrigger("Show");
        m_SpineGet.gameObject.SetActive(true);
        m_SpineGet.AnimationName = "<None>";
        m_SpineGet.AnimationName = "ani_item_3";

        m_Inventory.Add_Item(m_itemNameList[m_itemNameListIndex]);
        Invoke("Enable_CloseCollider", 0.3f);
        Enable_Collider();
        m_itemNameListIndex++;
    }
    public void Set_Get_InvenItemEnd()
    {
        // With three names: the first End shows item 1 and the second shows item 2. The third End
        // finds index 3 past the last entry, so it hides the popup and clears the list. When a
        // single item was shown and no batch is pending, the list is empty and one End hides the
        // popup.
        if(m_itemNameList.Count > 0 && m_itemNameListIndex <= m_itemNameList.Count - 1)
        {
            SoundManager.GetInstance().Play_Common_SE(eSE.eSE_ItemGet);
            m_Image.sprite2D = InGame_DataList.GetInstance().Get_ObservItem(m_itemNameList[m_itemNameListIndex]);
            m_Image.width = (int)m_Image.sprite2D.textureRect.width;
            m_Image.height = (int)m_Image.sprite2D.textureRect.height;
            m_Image.gameObject.SetActive(true);
            m_Animator.SetTrigger("Show");

            m_Inventory.Add_Item(m_itemNameList[m_itemNameListIndex]);
            m_itemNameListIndex++;
            // The close collider is turned off again, so each next item waits 0.3 seconds before
            // it can be closed.
            m_CloseCollider.enabled = false;
            Invoke("Enable_CloseCollider", 0.3f);
        }
        else
        {
            m_Animator.SetTrigger("Hide");
            m_Collider.enabled = false;
            m_CloseCollider.enabled = false;
            m_Image.gameObject.SetActive(false);
            m_SpineGet.AnimationName = "ani_item_4";
            m_SpineItemGet_InvenButton.gameObject.SetActive(true);
            m_SpineItemGet_InvenButton.AnimationName = "<None>";
            m_SpineItemGet_InvenButton.AnimationName = "ani_item2";
            // The list is held by reference, so this also empties the list the caller passed in.
            m_itemNameList.Clear();
        }
    }
    /// <summary>
    /// Unlike Set_Get_Item, this does not set Common.Shared.m_isPopupAni; Set_Get_ItemEnd sets it
    /// later.
    /// </summary>
    public void Set_Get_SecretItem(string _itemName, int _secrectIndex)
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_GetSecretItem_e17);
        TouchController.GetInstance().IsNoTouch = true;
        m_Image.sprite2D = InGame_DataList.GetInstance().Get_ObservItem(_itemName);
        m_Image.width = (int)m_Image.sprite2D.textureRect.width;
        m_Image.height = (int)m_Image.sprite2D.textureRect.height;
        m_Image.gameObject.SetActive(true);
        m_Animator.SetTrigger("Show");
        m_SpineGet.gameObject.SetActive(true);
        m_SpineGet.AnimationName = "<None>";
        m_SpineGet.AnimationName = "ani_item_5";

        m_Inventory.Add_SecretItem(_itemName, _secrectIndex);
        Invoke("Enable_CloseCollider", 0.3f);
        Enable_Collider();
    }
    /// <summary>
    /// Called from Set_Get_ItemEnd after the hide trigger, and plays the secret closing animations.
    /// </summary>
    public void Set_Get_SecretItemEnd()
    {
        m_Image.gameObject.SetActive(false);
        m_SpineGet.AnimationName = "ani_item_6";
        m_SpineItemGet_InvenButton.gameObject.SetActive(true);
        m_SpineItemGet_InvenButton.AnimationName = "<None>";
        m_SpineItemGet_InvenButton.AnimationName = "ani_item2";
    }
}
