/*
 * Handles the gun box. Holding "s10_gun_2" consumes it, grants "s10_gun_1", plays the laser clip
 * once, then loops another clip, moves touch input to the key collider and reports success code 0.
 * Any other touch triggers a damage effect.
 */
using Spine.Unity;
using UnityEngine;

public class S10_Popup_2 : UI_Popup_Base
{
    //상자 안 총
    [SerializeField]
    private SkeletonAnimation       m_SpineLazer;   //레이저
    [SerializeField]
    private Collider2D              m_KeyCollider;  //키 부분 콜라이더


    //총
    public void Set_UseGun()
    {
        if (Inventory.Shared.IsUsingItem("s10_gun_2") == true)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassButton);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();
            UI_GetItem.GetInstance().Set_Get_Item("s10_gun_1");

            Hint_Controller.GetInstance().Set_HintClear(3);

            m_SpineLazer.loop = false;
            m_SpineLazer.AnimationName = "ani_2_2";

            // Turning off the box's own collider and enabling the key collider sends later touches
            // to the key part instead of repeating this call.
            this.GetComponent<Collider2D>().enabled = false;
            m_KeyCollider.enabled = true;
            // GunAniEnd runs by name one second later to switch to the looping clip.
            this.Invoke("GunAniEnd", 1f);

            m_SuccessFunc(0);
        }
        else
        {
            Select_Damage();
            return;
        }
        
    }

    private void GunAniEnd()
    {
        m_SpineLazer.loop = true;
        m_SpineLazer.AnimationName = "ani_2_3";
    }


    //공격함수
    private void Select_Damage()
    {
        // Skips the effect while DamageController.IsDamage is true, so repeated wrong taps don't
        // stack.
        if (DamageController.IsDamage == false)
        {
            DamageController.GetInstance().Show_DamageType_1(0, DamageEnd);
        }
    }

    private void DamageEnd()
    {

    }



    //획득 함수
    public void Get_Item()
    {
        m_SuccessFunc(1);
    }
}
