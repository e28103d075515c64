/*
 * Drives a lever in two phases. While its sprite is shown, a tap with the s8_coolant item consumes
 * the item, hides the sprite and enables affectedObjs 0 and 1, while any other tap deals damage
 * type 4. IsCanFind returns false in this phase, so Find does nothing. Once the sprite is hidden,
 * a tap while affectedObjs[1] is active lets Find switch the scene objects over and disable the
 * lever's own collider.
 */
using UnityEngine;

/**
 * S8_Lever.cs
 * 스테이지 8Lever
 */ 
public class S8_Lever : Obj_ExistHidedItem
{
    [SerializeField] SpriteRenderer m_SpriteRenderer;

    [SerializeField] Collider2D m_Collider;

    protected override bool IsCanFind()
    {
        if(this.m_SpriteRenderer.enabled)
        {
            if(Inventory.Shared.IsUsingItem("s8_coolant"))
            {
                SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey); // #006_24
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
                Inventory.Shared.RemoveUsingItem();

                this.m_SpriteRenderer.enabled = false;
                Hint_Controller.GetInstance().Set_HintClear(1);

                affectedObjs[0].SetActive(true);
                affectedObjs[1].SetActive(true);
            }
            else
            {
                Select_Damage();
            }
            
            return false;
        }
        else
        {
            if(affectedObjs[1].activeSelf)
                return true;
            else
                return false;
        }
    }

    public void Select_Damage()
    {
        if(DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(4, DamageEnd); //damageType:4
        }
    }

    void DamageEnd()
    {
    }

    public override void Find()
    {
        if(IsCanFind())
        {
            if(affectedObjs[1].activeSelf)
            {
                affectedObjs[1].SetActive(false);
                affectedObjs[2].SetActive(true);
                
                affectedObjs[3].SetActive(false);

                // affectedObjs needs at least eight entries, and entries 4 to 7 each need a
                // Collider2D, which these lines turn on.
                affectedObjs[4].GetComponent<Collider2D>().enabled = true;
                affectedObjs[5].GetComponent<Collider2D>().enabled = true;
                affectedObjs[6].GetComponent<Collider2D>().enabled = true;
                affectedObjs[7].GetComponent<Collider2D>().enabled = true;

                m_Collider.enabled = false;
            }
        }
    }
}
