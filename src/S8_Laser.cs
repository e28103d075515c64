/*
 * Hurts the player with damage type 0 whenever the laser is tapped, unless
 * DamageController.IsDamage shows that damage is already in progress.
 */
using UnityEngine;

/**
 * S8_Laser.cs
 * 스테이지 8-20 레이저
 */
public class S8_Laser : Obj_ExistHidedItem
{
    protected override bool IsCanFind()
    {
        return true;
    }

    public override void Find()
    {
        if(IsCanFind())
        {
            Select_Damage();
        }
    }

    public void Select_Damage()
    {
        if(DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd); //damageType:0
        }
    }

    void DamageEnd()
    {
    }
}
