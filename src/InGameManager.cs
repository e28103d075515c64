/*
 * Runs the in-game scene. On Start it hides the banner ad, marks the scene as in-game for the
 * button manager and starts the music. It then plays a stage-start Spine animation while touch
 * input is blocked, and releases input after a delay. Afterwards it serves UI callbacks for the
 * inventory, shop, pause popup and stage-clear sequence. The static stage number outlives scene
 * loads and is read both here and by InGame_DataList when it builds the stage data path. The
 * shared m_isPopupAni flag is raised while start or clear animations play, and the pause popup
 * checks it before opening.
 */
#region NameSpace
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;
#endregion

public class InGameManager : MonoBehaviour
{
    #region 싱글톤
    /// <summary>
    /// Filled lazily by GetInstance with a search of the loaded scene.
    /// </summary>
    private static InGameManager instance = null;
    #endregion

    public InGame_CameraController  m_InGame_CameraController   = null;  //인게임 카메라 컨트롤러
    public Inventory                m_Inventory                 = null;  //인벤토리
    /// <summary>
    /// The inventory's first child; Show_Inventory uses its active state to tell whether the
    /// inventory popup is already open.
    /// </summary>
    private GameObject              m_InventoryObj              = null;  //인벤토리 프리팹

    //게임시작 애니메이션
    public SkeletonAnimation        m_InGameStart                          = null;  //게임시작시 출력 애니메이션
    public SkeletonAnimation        m_InGameClear                          = null;  //게임 클리어 시 출력 애니메이션

    [SerializeField]
    Pause_Popup                     m_Pause_Popup                          = null;  //게임 일시 중지 팝업



    void OnDestroy()
    {
        m_InGame_CameraController = null;
        m_Inventory = null;
        m_InventoryObj = null;
    }
    #region 인게임매니져 인스턴스화
    /// <summary>
    /// Returns the cached instance, or searches the scene for one the first time; if none exists it
    /// logs an error and returns null.
    /// </summary>
    public static InGameManager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(InGameManager)) as InGameManager;

            if (!instance)
                Debug.LogError("Singleton Error");
        }
        return instance;
    }
    #endregion
    #region 인게임 초기화
    void Awake()
    {
        // Runs in Awake, before any Start in the scene, so the handlers are cleared ahead of the
        // setup done in Start methods.
        UserData.ClearHandler();
    }
    #endregion
    #region 인게임 인벤토리 마스크, 애니메이션 설정
    void Start()
    {
        AdsManager.GetInstance().HideBanner();

        AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eInGame);
        // Requires m_Inventory to be assigned in the inspector and to have at least one child;
        // that child is what Show_Inventory tests for visibility.
        m_InventoryObj = m_Inventory.transform.GetChild(0).gameObject;

        //사운드
        SoundManager.GetInstance().Play_InGame_BGM();
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_InGameStart);

        //스테이지 시작 스파인 애니메이션 재생
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("stage_start_");
        // Picks the start animation by the stage's last digit, with multiples of ten using 10:
        // stage 13 plays stage_start_3 and stage 20 plays stage_start_10.
        if (m_CurStage % 10 == 0)
        {
            strBuilder.Append("10");
        }
        else
        {
            strBuilder.Append((m_CurStage % 10).ToString());
        }
        m_InGameStart.gameObject.SetActive(true);
        m_InGameStart.AnimationName = strBuilder.ToString();
        // Raises the shared animation flag and blocks touches until StageStartEnd undoes both 2.8
        // seconds later; Show_PausePopup refuses to open while the flag is set.
        COMMON.Common.Shared.m_isPopupAni = true;

        TouchController.GetInstance().IsNoTouch = true;

        Invoke("StageStartEnd", 2.8f);

    }
    #endregion
    #region 인게임 스테이지 번호 설정
    /// <summary>
    /// Static, so the value survives scene loads; InGame_DataList.LoadData reads it to choose the
    /// stage's XML data.
    /// </summary>
    private static int m_CurStage = 0;

    public static int CurStage
    {
        get { return m_CurStage; }
        set { m_CurStage = value; }
    }
    #endregion
    #region 스테이지 시작 애니메이션 종료
    /// <summary>
    /// Called by name from Start after 2.8 seconds, so renaming it means changing that Invoke
    /// string; it hides the start animation and reverses the touch block and flag set there.
    /// </summary>
    void StageStartEnd()
    {
        m_InGameStart.gameObject.SetActive(false);
        TouchController.GetInstance().IsNoTouch = false;
        COMMON.Common.Shared.m_isPopupAni = false;
    }
    #endregion
    #region 인벤토리 열기
    public void Show_Inventory()
    {
        // Opens the popup and plays the button sound only when the inventory's first child is
        // inactive, so a second tap while the inventory is open does nothing.
        if (!m_InventoryObj.activeSelf)
        {
            SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
            m_Inventory.Show_Popup();
        }
    }
    #endregion
    #region 인벤토리 숨기기
    public void Hide_Inventory()
    {
        m_InGame_CameraController.Set_ProCameraOn();
    }
    #endregion
    #region 팝업 닫기
    public void Popup_Close()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        AndroidButton_Manager.GetInstance().PopState();
    }
    #endregion
    #region 인벤토리 오픈시 메뉴버튼 출력
    /// <summary>
    /// Pairs with Show_PopupCloseButton: this one shows the menu button and turns the camera back
    /// on, the other shows the close button and turns the camera off while the inventory is open.
    /// </summary>
    public void Show_MenuButton()
    {
        RightTop_Menu.GetInstance().Show_Inven_MenuButton();
        m_InGame_CameraController.Set_ProCameraOn();
    }
    #endregion
    #region 인벤토리 오픈시 팝업 닫기 버튼 출력
    public void Show_PopupCloseButton()
    {
        RightTop_Menu.GetInstance().Show_Inven_CloseButton();
        m_InGame_CameraController.Set_ProCameraOff();
    }
    #endregion

    #region 그 외
    /// <summary>
    /// Starts the clear sequence: stops the music, blocks touches, raises the animation flag and
    /// plays the first clear animation once; StageClearLoop switches to the looping second part
    /// after 2 seconds. Set_MenuScene clears the flag when leaving.
    /// </summary>
    public void Set_Spine_StageClear(bool _isSecret = false)
    {
        COMMON.Common.Shared.m_isPopupAni = true;
        SoundManager.GetInstance().Stop_BGM();
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_InGameClear);
        m_InGameClear.gameObject.SetActive(true);

        TouchController.GetInstance().IsNoTouch = true;
        m_InGameClear.loop = false;
        if (_isSecret)
        {
            m_InGameClear.AnimationName = "secret_clear_1";
        }
        else
        {
            m_InGameClear.AnimationName = "stage_clear_1";
        }
        Invoke("StageClearLoop", 2.0f);
    }

    private void StageClearLoop()
    {
        m_InGameClear.loop = true;
        // Maps the one-shot name to its looping counterpart by string, so secret_clear_1 becomes
        // secret_clear_2 and stage_clear_1 becomes stage_clear_2; any other name is kept while
        // loop is still turned on.
        if (m_InGameClear.AnimationName.Equals("secret_clear_1"))
        {
            m_InGameClear.AnimationName = "secret_clear_2";
        }
        else if (m_InGameClear.AnimationName.Equals("stage_clear_1"))
        {
            m_InGameClear.AnimationName = "stage_clear_2";
        }
    }

    public void Set_MenuScene()
    {
        // Clears the flag first. If the clear animation is visible an interstitial ad is
        // requested, and the stage select scene is then loaded.
        COMMON.Common.Shared.m_isPopupAni = false;
        if (m_InGameClear.gameObject.activeSelf)
        {
            AdsManager.GetInstance().ShowInterstitialAd();
        }

        else if (COMMON.Common.Shared.m_isPopupAni)
            return;

        SceneManager.LoadScene("Scene_StageSelect");
    }

    public void Show_ShopPopup()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        Shop_Controller.GetInstance().Show_Popup();
        Shop_Controller.GetInstance().Set_CoinTap();
    }

    #region 캔버스 버튼마다 인게임 버튼 사운드
    public void Sound_Button()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
    }
    #endregion
    #endregion

    #region 일시 중지 팝업 리스너
    /// <summary>
    /// Ignored while a start, clear or puzzle animation holds the shared flag.
    /// </summary>
    public void Show_PausePopup()
    {
        if (COMMON.Common.Shared.m_isPopupAni)
            return;
        m_Pause_Popup.Show_Popup();
    }
    #endregion
}
