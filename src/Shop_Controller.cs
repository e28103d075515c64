/*
 * Runs the shop popup. It shows the coin count, prices HP upgrades from the current HP, sells
 * stamina for coins through the ask popup, requests coin packs through in-app purchase, and grants
 * a random coin reward after a rewarded video. The shared COMMON.Common.Shared.m_isPopupAni flag
 * acts as a busy lock: Show_BuyLoading and Complete_BuyCoin_Free set it, Hide_BuyLoading and
 * Get_FreeCoin clear it, and the coin-pack and free-coin buttons return early while it is set.
 * Coin-spending buttons check the balance first, then open either a confirm dialog whose yes runs
 * the matching Complete_ method or a shortage dialog that switches to the coin tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shop_Controller : MonoBehaviour
{
    /// <summary>
    /// Found on the first GetInstance call. It stays null, with a logged error, when no
    /// Shop_Controller is in the scene.
    /// </summary>
    private static Shop_Controller instance = null;


    [SerializeField]
    private UI_Popup_Base m_ShopPopup = null;
    [SerializeField]
    private ShopAskPopupController m_ShopAskPopupController = null;

    [SerializeField]
    private UILabel m_Coin = null;
    [SerializeField]
    private UILabel m_Hp_Price = null;

    [SerializeField]
    private UIToggle m_Toggle_Hp = null;
    [SerializeField]
    private UIToggle m_Toggle_Coin = null;
    [SerializeField]
    private UIToggle m_Toggle_Stmaina = null;

    /// <summary>
    /// The four free-coin objects form two on/off pairs, and the _Sub pair and m_Spine_FreeCoin are
    /// optional. Only m_FreeCoin_Sub_On is null-checked, so when it is assigned m_FreeCoin_Sub_Off
    /// must be assigned too.
    /// </summary>
    [SerializeField]
    private GameObject m_FreeCoin_On = null;
    [SerializeField]
    private GameObject m_FreeCoin_Off = null;
    [SerializeField]
    private GameObject m_FreeCoin_Sub_On = null;
    [SerializeField]
    private GameObject m_FreeCoin_Sub_Off = null;

    [SerializeField]
    private GameObject m_Spine_FreeCoin = null;

    [SerializeField]
    private GameObject m_BuyLoading = null;

    List<Hint> m_HintList = new List<Hint>();

    public static Shop_Controller GetInstance()
    {
        if (instance == null)
        {
            instance = (Shop_Controller)FindObjectOfType(typeof(Shop_Controller));
            if (instance == null)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    private void Start()
    {
        // In the game scene the coin label is filled and Set_Coin is registered with UserData to
        // refresh it. Outside that scene only the HP price label is set, and only if it is
        // assigned.
        if (AndroidButton_Manager.GetInstance().GetSceneState() == COMMON.eSceneType.eInGame)
        {
            int Count = XmlManager.instance.Get_HintDataCount(1);

            m_Coin.text = UserData.coin.ToString();
            UserData.RegisterCoinCountHandler(Set_Coin, false);
        }
        else
        {
            if (m_Hp_Price != null)
            {
                // Price rises by 90 for every 2 HP above 5, using integer division: HP 5 → 300, HP
                // 7 → 390, HP 8 → 390, HP 9 → 480. Below 5 it drops, e.g. HP 3 → (−2/2)=−1 → 210.
                m_Hp_Price.text = (300 + (90 * ((UserData.hp - 5) / 2))).ToString();
            }
        }

        // The free-coin button shows its on look only when a rewarded video is already loaded.
        // Otherwise it shows off and a new video is requested.
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(true);
            m_FreeCoin_Off.SetActive(false);

            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(true);
                m_FreeCoin_Sub_Off.SetActive(false);
            }

            if (m_Spine_FreeCoin != null)
            {
                m_Spine_FreeCoin.SetActive(true);
            }
        }
        else
        {
            m_FreeCoin_On.SetActive(false);
            m_FreeCoin_Off.SetActive(true);

            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(false);
                m_FreeCoin_Sub_Off.SetActive(true);
            }

            if (m_Spine_FreeCoin != null)
            {
                m_Spine_FreeCoin.SetActive(false);
            }

            AdsManager.GetInstance().RequestRewardVideo();
        }
    }

    public void Set_Coin()
    {
        m_Coin.text = UserData.coin.ToString();
    }

    /// <summary>
    /// _index must be within m_HintList, or the list indexer throws.
    /// </summary>
    public void Set_HintClear(int _index)
    {
        m_HintList[_index].Clear();
    }

    public void Show_Popup()
    {
        m_ShopPopup.Show_Popup();
        
        // Rechecked on every open, so the free-coin button reflects the ad state at that moment
        // rather than at Start.
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(true);
            m_FreeCoin_Off.SetActive(false);

            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(true);
                m_FreeCoin_Sub_Off.SetActive(false);
            }

            if (m_Spine_FreeCoin != null)
            {
                m_Spine_FreeCoin.SetActive(true);
            }
        }
        else
        {
            m_FreeCoin_On.SetActive(false);
            m_FreeCoin_Off.SetActive(true);

            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(false);
                m_FreeCoin_Sub_Off.SetActive(true);
            }

            if (m_Spine_FreeCoin != null)
            {
                m_Spine_FreeCoin.SetActive(false);
            }
            
            AdsManager.GetInstance().RequestRewardVideo();
        }
    }

    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        AndroidButton_Manager.GetInstance().PopState();
    }

    public void Tap_Coin()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    public void Buy_Hp()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        // The price is read back from the label text, so the label is the only record of the
        // current HP price. It must hold a valid integer or int.Parse throws.
        if (UserData.coin >= int.Parse(m_Hp_Price.text))
        {
            m_ShopAskPopupController.Show_HpAskPopup(
                COMMON.eShopCoin.eShopHp,
                Complete_BuyHp);
        }
        else
        {
            m_ShopAskPopupController.Show_CoinfailPopup(Set_CoinTap);
        }
    }

    public void Complete_BuyHp()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_HpUpgrade_s233);

        COMMON.Common.Shared.Add_Achivement_13();

        // Deducts the price still shown on the label before HP changes; recomputing first would
        // charge the next price. Example: HP 5, 500 coins → 200 coins, HP 7, label 390.
        UserData.coin -= int.Parse(m_Hp_Price.text);
        UserData.hp += 2;

        m_Hp_Price.text = (300 + (90 * ((UserData.hp - 5) / 2))).ToString();
    }

    public void Set_BuyCoin_Free()
    {
        // Ignored while a coin purchase or the free-coin reward holds m_isPopupAni.
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        // If no video is loaded the tap only plays the sound. Otherwise the ad is shown and the
        // button switches to its off look at once; the coins themselves arrive through
        // Complete_BuyCoin_Free.
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            AdsManager.GetInstance().ShowRewardAd(true, true);

            m_FreeCoin_On.SetActive(false);
            m_FreeCoin_Off.SetActive(true);

            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(false);
                m_FreeCoin_Sub_Off.SetActive(true);
            }
            if (m_Spine_FreeCoin != null)
            {
                m_Spine_FreeCoin.SetActive(false);
            }
        }
    }

    public void Complete_BuyCoin_Free()
    {
        // Sets the busy lock and delays the grant by one second. Invoke finds Get_FreeCoin by its
        // name string, so renaming that method breaks the reward without a compile error.
        COMMON.Common.Shared.m_isPopupAni = true;
        Invoke("Get_FreeCoin", 1.0f);
    }

    private void Get_FreeCoin()
    {
        // Random.Range with ints excludes the upper bound, so the multiplier is 1, 2 or 3 and the
        // reward is 10, 20 or 30 coins.
        UserData.coin += 10 * (Random.Range(1, 4));

        // Only turns the button back on. If no new video is loaded it keeps the off look set when
        // the ad started, and no new load is requested here.
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(true);
            m_FreeCoin_Off.SetActive(false);

            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(true);
                m_FreeCoin_Sub_Off.SetActive(false);
            }

            if (m_Spine_FreeCoin != null)
            {
                m_Spine_FreeCoin.SetActive(true);
            }
        }

        // Clearing the lock ends the one-second window in which coin-pack and free-coin taps were
        // ignored.
        COMMON.Common.Shared.m_isPopupAni = false;
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);
    }

    /// <summary>
    /// Turns the free-coin button on when a video is loaded and does nothing otherwise.
    /// </summary>
    public void Set_Ready_VideoCoin()
    {
        if (AdsManager.GetInstance().IsLoadedRewardVideo())
        {
            m_FreeCoin_On.SetActive(true);
            m_FreeCoin_Off.SetActive(false);

            if (m_FreeCoin_Sub_On != null)
            {
                m_FreeCoin_Sub_On.SetActive(true);
                m_FreeCoin_Sub_Off.SetActive(false);
            }

            if (m_Spine_FreeCoin != null)
            {
                m_Spine_FreeCoin.SetActive(true);
            }
        }
    }

    public void Set_BuyCoin_1()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        // The loading overlay sets the busy lock before the purchase request. Further pack taps
        // are ignored until a Complete_BuyCoin_ method hides the overlay.
        Show_BuyLoading();
        IAPManager.GetInstance().Buy_Coin_1();
    }

    public void Complete_BuyCoin_1()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        // Packs 1 to 6 grant 100, 330, 600, 900, 2000 and 5000 coins. Each Complete_ method then
        // calls Hide_BuyLoading, which releases the lock.
        UserData.coin += 100;
        Hide_BuyLoading();
    }

    public void Set_BuyCoin_2()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        Show_BuyLoading();
        IAPManager.GetInstance().Buy_Coin_2();
    }

    public void Complete_BuyCoin_2()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin += 330;
        Hide_BuyLoading();
    }

    public void Set_BuyCoin_3()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        Show_BuyLoading();
        IAPManager.GetInstance().Buy_Coin_3();
    }

    public void Complete_BuyCoin_3()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin += 600;
        Hide_BuyLoading();
    }

    public void Set_BuyCoin_4()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        Show_BuyLoading();
        IAPManager.GetInstance().Buy_Coin_4();
    }

    public void Complete_BuyCoin_4()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin += 900;
        Hide_BuyLoading();
    }

    public void Set_BuyCoin_5()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        Show_BuyLoading();
        IAPManager.GetInstance().Buy_Coin_5();
    }

    public void Complete_BuyCoin_5()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin += 2000;
        Hide_BuyLoading();
    }

    public void Set_BuyCoin_6()
    {
        if (COMMON.Common.Shared.m_isPopupAni == true)
        {
            return;
        }

        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        Show_BuyLoading();
        IAPManager.GetInstance().Buy_Coin_6();
    }

    public void Complete_BuyCoin_6()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin += 5000;
        Hide_BuyLoading();
    }

    public void Set_BuyStamina_1()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        // Stamina costs 4.5 coins per point in every tier: 45 for 10, 135 for 30, 225 for 50, 315
        // for 70, 450 for 100. The balance is checked here, and the Complete_ method deducts
        // without checking again.
        if (UserData.coin >= 45)
        {
            m_ShopAskPopupController.Show_StaminaAskPopup(
                COMMON.eShopCoin.eShopStamina_1,
                Complete_BuyStamina_1);
        }
        else
        {
            // With too few coins, the shortage dialog opens, and its yes switches the shop to the
            // coin tab.
            m_ShopAskPopupController.Show_CoinfailPopup(Set_CoinTap);
        }
    }

    public void Complete_BuyStamina_1()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin -= 45;
        UserData.stamina += 10;
    }

    public void Set_BuyStamina_2()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 135)
        {
            m_ShopAskPopupController.Show_StaminaAskPopup(
                COMMON.eShopCoin.eShopStamina_2,
                Complete_BuyStamina_2);
        }
        else
        {
            m_ShopAskPopupController.Show_CoinfailPopup(Set_CoinTap);
        }
    }

    public void Complete_BuyStamina_2()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin -= 135;
        UserData.stamina += 30;
    }

    public void Set_BuyStamina_3()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 225)
        {
            m_ShopAskPopupController.Show_StaminaAskPopup(
                COMMON.eShopCoin.eShopStamina_3,
                Complete_BuyStamina_3);
        }
        else
        {
            m_ShopAskPopupController.Show_CoinfailPopup(Set_CoinTap);
        }
    }

    public void Complete_BuyStamina_3()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin -= 225;
        UserData.stamina += 50;
    }

    public void Set_BuyStamina_4()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 315)
        {
            m_ShopAskPopupController.Show_StaminaAskPopup(
                COMMON.eShopCoin.eShopStamina_4,
                Complete_BuyStamina_4);
        }
        else
        {
            m_ShopAskPopupController.Show_CoinfailPopup(Set_CoinTap);
        }
    }

    public void Complete_BuyStamina_4()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin -= 315;
        UserData.stamina += 70;
    }

    public void Set_BuyStamina_5()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);

        if (UserData.coin >= 450)
        {
            m_ShopAskPopupController.Show_StaminaAskPopup(
            COMMON.eShopCoin.eShopStamina_5,
            Complete_BuyStamina_5);
        }
        else
        {
            m_ShopAskPopupController.Show_CoinfailPopup(Set_CoinTap);
        }
    }

    public void Complete_BuyStamina_5()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);

        UserData.coin -= 450;
        UserData.stamina += 100;
    }

    public void Set_HpTap()
    {
        // Setting a tab toggle's value to true selects that tab.
        m_Toggle_Hp.value = true;
    }

    public void Set_CoinTap()
    {
        m_Toggle_Coin.value = true;
    }

    public void Set_StmainaTap()
    {
        m_Toggle_Stmaina.value = true;
    }

    public void Set_ShowPopup_StmainaTap()
    {
        // The lock is cleared around Show_Popup and set again afterward. It stays set when this
        // returns, so coin-pack and free-coin taps are ignored until something clears it.
        COMMON.Common.Shared.m_isPopupAni = false;
        Show_Popup();
        COMMON.Common.Shared.m_isPopupAni = true;
        m_Toggle_Stmaina.value = true;
    }

    public void Set_StaminaFailAskPopup()
    {
        // The dialog's yes opens the shop on the stamina tab through Set_ShowPopup_StmainaTap.
        m_ShopAskPopupController.Show_StaminafailPopup(Set_ShowPopup_StmainaTap);
    }

    public void Button_Sound()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }

    public void Show_BuyLoading()
    {
        // Must be paired with Hide_BuyLoading, because the lock and overlay stay on until that
        // runs.
        COMMON.Common.Shared.m_isPopupAni = true;
        m_BuyLoading.SetActive(true);
    }

    public void Hide_BuyLoading()
    {
        COMMON.Common.Shared.m_isPopupAni = false;
        m_BuyLoading.SetActive(false);
    }

}
