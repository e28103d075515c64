/*
 * Runs two safes in a popup. The first safe is locked until the "s1_key" item is used on it. After
 * that it opens to show a coin, which can be collected once, and it can then be closed again. The
 * second safe simply toggles open and shut. Each open or close passes its own index to the base
 * popup's m_SuccessFunc: 0 and 1 for the first safe, 2 and 3 for the second.
 */
using UnityEngine;
using COMMON;

public class S11_Popup_8 : UI_Popup_Base
{
    [SerializeField] private GameObject m_Safe_1_1;
    [SerializeField] private GameObject m_Safe_1_2;
    [SerializeField] private GameObject m_Coin;
    /// <summary>
    /// Set when the coin is collected. After that the coin is never shown again, and a touch on the
    /// open first safe closes it.
    /// </summary>
    private bool m_IsGetCoin = false;

    [SerializeField] private GameObject m_Safe_2_1;
    [SerializeField] private GameObject m_Safe_2_2;

    /// <summary>
    /// Cleared only by using "s1_key". The key item is removed at that moment, so unlocking happens
    /// once.
    /// </summary>
    private bool m_IsLock = true;

    public void Use_Safe_1_1()
    {
        if (m_IsLock)
        {
            if (Inventory.Shared.IsUsingItem("s1_key"))
            {
				SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_PictureLock_Button);
                TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
                Inventory.Shared.RemoveUsingItem();
                m_IsLock = false;

            }
            else
            {
				SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_PictureLock_Success);
            }
        }
        else
        {
            // 락 풀린후
            if (!m_Safe_1_2.activeSelf)
            {
				SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_PictureLock_Use_Powder);
                m_Safe_1_1.SetActive(false);
                m_Safe_1_2.SetActive(true);
                m_SuccessFunc.Invoke(0);

                // The coin reappears on opening only while it is still uncollected.
                if (!m_IsGetCoin)
                    m_Coin.SetActive(true);
            }
            else
            {
                // While the coin is uncollected, a touch on the open safe only takes the coin and
                // leaves the safe open. The closing branch is reached only after the coin has been
                // taken.
                if (!m_IsGetCoin)
                {
                    if (m_Coin.activeSelf)
                    {
						UI_GetItem.GetInstance ().Set_Get_Item ("s1_coin");
                        m_Coin.SetActive(false);
                        m_IsGetCoin = true;
                    }
                }
                else
                {
					SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_PictureLock_Use_Powder);
                    m_Safe_1_1.SetActive(true);
                    m_Safe_1_2.SetActive(false);
                    m_SuccessFunc.Invoke(1);
                }
            }
        }
    }

    public void Use_Safe_2_1()
    {
        if (!m_Safe_2_2.activeSelf)
        {
			SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_PictureLock_Use_Powder);
            m_Safe_2_1.SetActive(false);
            m_Safe_2_2.SetActive(true);
            m_SuccessFunc.Invoke(2);
        }
        else
        {
			SoundManager.GetInstance ().Play_Stage_SE (eSE_InGame.eSE_S1_PictureLock_Use_Powder);
            m_Safe_2_1.SetActive(true);
            m_Safe_2_2.SetActive(false);
            m_SuccessFunc.Invoke(3);
        }
    }
}
