using System;
using UnityEngine;
using UnityEngine.Purchasing;


public class IAPManager : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;              // 구글 스토어 연결 객체 
    private static IExtensionProvider m_StoreExtensionProvider;     // 구글 스토어 확장 객체

    // 제품의 고유 ID
    public static string PRODUCT_COIN_1 = "dope_coin1";
    public static string PRODUCT_COIN_2 = "dnr3_coin1";
    public static string PRODUCT_COIN_3 = "dope_coin2";
    public static string PRODUCT_COIN_4 = "dnr3_coin2";
    public static string PRODUCT_COIN_5 = "dnr3_coin3";
    public static string PRODUCT_COIN_6 = "dnr3_coin4";

    private static IAPManager instance;


    public static IAPManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(IAPManager)) as IAPManager;
            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    void OnDestroy()
    {
        m_StoreController = null;
        m_StoreExtensionProvider = null;
        PRODUCT_COIN_1 = null;
        PRODUCT_COIN_2 = null;
        PRODUCT_COIN_3 = null;
        PRODUCT_COIN_4 = null;
        PRODUCT_COIN_5 = null;
        PRODUCT_COIN_6 = null;
        instance = null;
    }

    /// <summary>
    /// 초기화 
    /// </summary>
    void Awake()
    {
        // 원하는 오브젝트를 파괴하지 않고 씬전환 유지 하면.
        DontDestroyOnLoad(gameObject);

        instance = this;
    }

    /// <summary>
    /// The store objects are static, so a later instance finds them set and skips a second
    /// UnityPurchasing.Initialize.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }


    /// <summary>
    /// 인 앱 결제를 사용하려면 Purchasing 초기화를 해줘야 한다
    /// </summary>
    public void InitializePurchasing()
    {
        // Both objects are set together only in OnInitialized, so a pending or failed
        // initialization still counts as not ready.
        if (IsInitialized())
        {
            return;
        }

        // 제품 종류와 제품 이름을 등록
        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        builder.AddProduct(PRODUCT_COIN_1, ProductType.Consumable);
        builder.AddProduct(PRODUCT_COIN_2, ProductType.Consumable);
        builder.AddProduct(PRODUCT_COIN_3, ProductType.Consumable);
        builder.AddProduct(PRODUCT_COIN_4, ProductType.Consumable);
        builder.AddProduct(PRODUCT_COIN_5, ProductType.Consumable);
        // All products are registered as Consumable, so each one can be bought repeatedly.
        builder.AddProduct(PRODUCT_COIN_6, ProductType.Consumable);
        


        UnityPurchasing.Initialize(this, builder);

    }


    /// <summary>
    /// 인 앱 결제 초기화 여부 체크
    /// </summary>
    /// <returns></returns>
    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    // 코인 1 구매
    public void Buy_Coin_1()
    {
        BuyProductID(PRODUCT_COIN_1);
    }



    // 코인 2 구매
    public void Buy_Coin_2()
    {
        BuyProductID(PRODUCT_COIN_2);
    }

    // 코인 3 구매
    public void Buy_Coin_3()
    {
        BuyProductID(PRODUCT_COIN_3);
    }

    // 코인 4 구매
    public void Buy_Coin_4()
    {
        BuyProductID(PRODUCT_COIN_4);
    }

    // 코인 5 구매
    public void Buy_Coin_5()
    {
        BuyProductID(PRODUCT_COIN_5);
    }

    // 코인 6 구매
    public void Buy_Coin_6()
    {
        BuyProductID(PRODUCT_COIN_6);
    }

    /// <summary>
    /// 인 앱 결제 구매 요청, 초기화 여부, 상품 등록 등의 이유로 인 앱 결제를 진행 할 수 없으면 '구매 실패' 처리한다
    /// </summary>
    /// <param name="productId"></param>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                // No store callback follows when the purchase is never started, so the loading
                // overlay is hidden here. The same applies to the uninitialized branch below.
                Shop_Controller.GetInstance().Hide_BuyLoading();
            }
        }
        else
        {
            Shop_Controller.GetInstance().Hide_BuyLoading();
        }
    }


    public void RestorePurchases()
    {
    }




    /// <summary>
    /// Called by Unity IAP after a successful Initialize. Purchases are accepted only after this
    /// stores both objects.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
    }


    /// <summary>
    /// 상품 결제가 완료되면 처리되는 곳.
    /// 결제가 완료되었지만, 서버에 미등록된 구매 정보가 로컬에 저장되어 있는경우에도 이 메서드가 호출된다.
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Ordinal comparison: product IDs must match exactly, including case.
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COIN_1, StringComparison.Ordinal))
        {
            Shop_Controller.GetInstance().Complete_BuyCoin_1();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COIN_2, StringComparison.Ordinal))
        {
            Shop_Controller.GetInstance().Complete_BuyCoin_2();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COIN_3, StringComparison.Ordinal))
        {
            Shop_Controller.GetInstance().Complete_BuyCoin_3();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COIN_4, StringComparison.Ordinal))
        {
            Shop_Controller.GetInstance().Complete_BuyCoin_4();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COIN_5, StringComparison.Ordinal))
        {
            Shop_Controller.GetInstance().Complete_BuyCoin_5();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_COIN_6, StringComparison.Ordinal))
        {
            Shop_Controller.GetInstance().Complete_BuyCoin_6();
        }

        // Returning Complete tells the store the purchase is finished, so a coin pack is not
        // delivered again on the next initialization. An unrecognized ID is also completed,
        // without any grant.
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// 상품 결제 실패시 처리되는 곳
    /// </summary>
    /// <param name="product"></param>
    /// <param name="failureReason"></param>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Shop_Controller.GetInstance().Hide_BuyLoading();

        // 실패 처리 완료: 구매 확정
        // 등록되지 않은 상품을 구매하려고 하거나, 구매처리 중 문제가 발생했거나 등의 이유가 있을 수 있다
        // 구매 정보가 남아 있으면 IAP 초기화 할때마다 구매 시도하기 때문에 구매 확정 할 것.
        m_StoreController.ConfirmPendingPurchase(product);
    }
}
