/*
 * Drives a campfire popup in which items and a lever move a beaker animation through its states. A
 * knife on the wood yields a wood item. The necklace and the lever, in either order, take the
 * beaker from "ani_3_1" to "ani_3_3", passing through "ani_3_2" when the necklace comes first. The
 * beaker can be taken only at "ani_3_3". Each step reports its number through m_SuccessFunc.
 */
using UnityEngine;
using Spine.Unity;
using COMMON;

/// <summary>
/// S20_Popup_1 팝업 캠프파이어
/// </summary>
public class S20_Popup_1 : UI_Popup_Base
{
    /// <summary>
    /// 레버 오프
    /// </summary>
    [SerializeField]
    private GameObject m_LeverOff = null;

    /// <summary>
    /// 레버 온
    /// </summary>
    [SerializeField]
    private GameObject m_LeverOn = null;

    /// <summary>
    /// 나무 3개중 1번 나무
    /// </summary>
    [SerializeField]
    private GameObject m_Wood = null;

    /// <summary>
    /// 스파인 - 비이커
    /// </summary>
    [SerializeField]
    private SkeletonAnimation m_Spine_Beaker = null;

    /// <summary>
    /// 스파인 - 불
    /// </summary>
    [SerializeField]
    private GameObject m_Spine_Fire = null;

    /// <summary>
    /// 칼 사용 - 나무
    /// </summary>
    public void Use_Knife()
    {
        // Acts only when the knife is the item in use. Unlike Use_Necklace, it never calls
        // RemoveUsingItem.
        if (Inventory.Shared.IsUsingItem("s10_knife"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Drawer);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Wood.SetActive(false);

            UI_GetItem.GetInstance().Set_Get_Item("s10_wood_1");

            m_SuccessFunc(0);

            Hint_Controller.GetInstance().Set_HintClear(0);
        }
    }

    /// <summary>
    /// 레버 오프 -> 온
    /// </summary>
    public void Lever_Off()
    {
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Drawer2);

        m_LeverOff.SetActive(false);

        m_LeverOn.SetActive(true);

        m_Spine_Fire.SetActive(true);

        // The fire turns on unconditionally. The beaker advances only if the necklace has already
        // left it at "ani_3_2", so using the lever first leaves the beaker untouched.
        if (m_Spine_Beaker.gameObject.activeSelf)
        {
            if (m_Spine_Beaker.AnimationName.Equals("ani_3_2"))
            {
                m_Spine_Beaker.state.SetAnimation(0, "ani_3_3", false);
                m_SuccessFunc(2);
            }
        }
    }

    /// <summary>
    /// 목걸이 사용
    /// </summary>
    public void Use_Necklace()
    {
        if (Inventory.Shared.IsUsingItem("s10_necklace"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Sheet);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            // The necklace is consumed before any beaker check, so it is gone even when the beaker
            // is hidden or already past "ani_3_1".
            Inventory.Shared.RemoveUsingItem();

            if (m_Spine_Beaker.gameObject.activeSelf)
            {
                if (!m_Spine_Fire.activeSelf)
                {
                    if (m_Spine_Beaker.AnimationName.Equals("ani_3_1"))
                    {
                        m_Spine_Beaker.state.SetAnimation(0, "ani_3_2", false);
                        m_SuccessFunc(1);
                    }
                }
                else
                {
                    // With the fire already lit, the necklace jumps straight to "ani_3_3" and
                    // reports step 2 without ever reporting step 1.
                    if (m_Spine_Beaker.AnimationName.Equals("ani_3_1"))
                    {
                        m_Spine_Beaker.state.SetAnimation(0, "ani_3_3", false);
                        m_SuccessFunc(2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 비이커 획득
    /// </summary>
    public void Get_Beaker()
    {
        // Blocks taking the beaker until both the necklace and the fire have been applied.
        if (m_Spine_Beaker.AnimationName.Equals("ani_3_3"))
        {
            m_Spine_Beaker.gameObject.SetActive(false);

            UI_GetItem.GetInstance().Set_Get_Item("s10_beaker");

            m_SuccessFunc(3);
        }
    }
}
