/*
 * Holds Inspector-set coin and stamina shop types; its Buy, BuyHp and BuyStamina handlers have
 * empty bodies.
 */
using UnityEngine;

public class Shop_Item : MonoBehaviour
{
    [SerializeField]
    private COMMON.eShopCoin m_eShopCoin;

    [SerializeField]
    private COMMON.eShopStamina m_eShopStamina;

    public void Buy()
    {

    }

    public void BuyHp()
    {

    }

    public void BuyStamina()
    {

    }
}
