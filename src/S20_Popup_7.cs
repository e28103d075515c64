/*
 * Using the record item plays the one-shot "ani_1_2" animation and blocks input for two seconds.
 * AniEnd then switches to the looping "ani_1_3" and releases the block.
 */
using UnityEngine;
using COMMON;
using Spine.Unity;

public class S20_Popup_7 : UI_Popup_Base
{
    [SerializeField]
    SkeletonAnimation m_Spine_Audio;

    #region Touch_Func
    public void Use_Item()
    {
        if (Inventory.Shared.IsUsingItem("s10_record"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            // Cleared by AniEnd after the 2 s Invoke delay.
            COMMON.Common.Shared.m_isPopupAni = true;

            m_Spine_Audio.state.SetAnimation(0, "ani_1_2", false);
            Invoke("AniEnd", 2.0f);

            m_SuccessFunc(0);
        }
    }
    #endregion // Touch_Func

    private void AniEnd()
    {
        m_Spine_Audio.state.SetAnimation(0, "ani_1_3", true);
        COMMON.Common.Shared.m_isPopupAni = false;
    }
}
