using UnityEngine;
using Spine.Unity;
using COMMON;

/// <summary>
/// S20_Popup_2 팝업 책상서랍
/// </summary>
//===========================================================================

public class S20_Popup_2 : UI_Popup_Base
{
    /// <summary>
    /// 카드키 1뭉탱이
    /// </summary>
    [SerializeField]
    private GameObject m_keycard1_1 = null;

    /// <summary>
    /// 카드키 낱장
    /// </summary>
    [SerializeField]
    private GameObject m_keycard1_2 = null;

    /// <summary>
    /// 카드키 획득시 보이는 몬스터벽 뒤의 비어있는 구멍
    /// </summary>
    [SerializeField]
    private GameObject m_keycard1_3 = null;

    /// <summary>
    /// 칼 사용
    /// </summary>
    public void Use_Knife()
    {
        if (Inventory.Shared.IsUsingItem("s10_knife"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PassButton);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            // Cutting swaps the bundle for the single card; the knife is kept in the inventory.
            m_keycard1_1.SetActive(false);

            m_keycard1_2.SetActive(true);

            m_SuccessFunc(0);
        }
    }

    /// <summary>
    /// 카드키 획득
    /// </summary>
    public void Get_KetCard()
    {
        // Shows the empty hole left behind once the card is taken.
        m_keycard1_2.SetActive(false);

        m_keycard1_3.SetActive(true);

        UI_GetItem.GetInstance().Set_Get_Item("s10_keycard1_1");

        m_SuccessFunc(1);
    }
}
