/*
 * Consumes the s5_glasses item to play a two-step glasses animation, then disables the popup's own
 * collider so it cannot be used again. Get_Knife reports stage 0.
 */
using UnityEngine;

public class S5_Popup_3 : UI_Popup_Base
{
    [SerializeField]
    Spine.Unity.SkeletonAnimation m_Spine_Glasses;

    public void Use_Glasses()
    {
        if (Inventory.Shared.IsUsingItem("s5_glasses"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_DoorLock);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Spine_Glasses.gameObject.SetActive(true);
            m_Spine_Glasses.AnimationName = "ani_4_1";

            // After one second GlassesAniEnd switches to the follow-up animation ani_4_2.
            Invoke("GlassesAniEnd", 1.0f);

            GetComponent<Collider2D>().enabled = false;
        }
    }

    void GlassesAniEnd()
    {
        m_Spine_Glasses.AnimationName = "ani_4_2";
    }

    public void Get_Knife()
    {
        m_SuccessFunc(0);
    }
}
