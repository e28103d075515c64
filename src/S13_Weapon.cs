/*
 * Finding this object gives the item "s3_ironball_2" and hides the object.
 */
using UnityEngine;

public class S13_Weapon : Obj_ExistHidedItem
{
    protected override bool IsCanFind()
    {
        UI_GetItem.GetInstance().Set_Get_Item("s3_ironball_2");

        gameObject.SetActive(false);
        return true;
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
