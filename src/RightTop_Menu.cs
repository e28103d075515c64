/*
 * Drives the top-right HUD buttons. It swaps the menu and close buttons for the inventory, and
 * switches the god hand button between off, on, and on-with-free-badge depending on the object
 * tagged "PuzzlePopup". Show_GodHand remembers whether the free use applies. That lets
 * PuzzlePopup_InvenShow hide the button while the inventory is open and PuzzlePopup_InvenHide
 * restore the same state. Show_GodHandPopup either asks first through the hint ask popup or, when
 * the free badge is showing, goes straight to Use_GodHand, which messages the puzzle popup and
 * turns the button off.
 */
using UnityEngine;

public class RightTop_Menu : MonoBehaviour {

    private static RightTop_Menu instance = null;

    public GameObject m_GodHandOff = null;
    public GameObject m_GodHandOn = null;
    public GameObject m_GodHandOnFree = null;
    public GameObject m_Hint = null;
    public GameObject m_Menu = null;
    public GameObject m_Close = null;

    public HintAskPopupController m_HintAskPopupController = null;

    private bool m_isPuzzleInvenCheck = false;
    private bool m_isGodHandUsed = false;

    /// <summary>
    /// Lazy lookup: the first call searches the scene. If nothing is found it logs an error and
    /// returns null, and later calls search again.
    /// </summary>
    public static RightTop_Menu GetInstance()
    {
        if (instance == null)
        {
            instance = (RightTop_Menu)FindObjectOfType(typeof(RightTop_Menu));
            if (instance == null)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    public void Show_Inven_CloseButton()
    {
        m_Menu.SetActive(false);
        m_Close.SetActive(true);
    }

    public void Show_Inven_MenuButton()
    {
        m_Menu.SetActive(true);
        m_Close.SetActive(false);
    }

    public void Show_GodHand(bool _isUsed)
    {
        m_isGodHandUsed = _isUsed;

        GameObject pGameObject = GameObject.FindWithTag("PuzzlePopup");

        bool isSuccess = false;
        bool isPuzzlePopup = false;

        if (pGameObject != null)
        {
            isSuccess = pGameObject.GetComponent<UI_Popup_Base>().Get_IsSuccess();
            isPuzzlePopup = pGameObject.GetComponent<UI_Popup_Base>().m_IsPuzzlePopup;
        }

        // The on state needs a puzzle popup that exists and is not yet solved. No tagged object, a
        // non-puzzle popup or a solved one all fall to the off state.
        if (!isSuccess && isPuzzlePopup)
        {
            m_GodHandOff.SetActive(false);
            m_GodHandOn.SetActive(true);

            if (_isUsed)
            {
                m_GodHandOnFree.SetActive(true);
            }
            else
            {
                m_GodHandOnFree.SetActive(false);
            }
        }
        else
        {
            m_GodHandOff.SetActive(true);
            m_GodHandOn.SetActive(false);
            m_GodHandOnFree.SetActive(false);
        }
    }

    public void Hide_GodHand()
    {
        m_GodHandOff.SetActive(true);
        m_GodHandOn.SetActive(false);
        m_GodHandOnFree.SetActive(false);
    }

    public void Show_GodHandPopup()
    {
        // The free badge's visibility picks the path. Without it the player must confirm in the
        // ask popup, whose yes calls Use_GodHand.
        if (!m_GodHandOnFree.activeSelf)
        {
            m_HintAskPopupController.Show_GodHandAskPopup(Use_GodHand);
        }
        else
        {
            Use_GodHand();
        }
    }

    private void Use_GodHand()
    {
        GameObject pPuzzlePopup = GameObject.FindWithTag("PuzzlePopup");

        pPuzzlePopup.SendMessage("Use_GodHand");

        m_GodHandOff.SetActive(true);
        m_GodHandOn.SetActive(false);
        m_GodHandOnFree.SetActive(false);
    }

    public void PuzzlePopup_InvenShow()
    {
        GameObject pGameObject = GameObject.FindWithTag("PuzzlePopup");

        if (pGameObject != null)
        {
            // Set only when a puzzle popup exists, so closing the inventory outside a puzzle
            // leaves the god hand buttons untouched.
            m_isPuzzleInvenCheck = true;
            Hide_GodHand();
        }
    }

    public void PuzzlePopup_InvenHide()
    {
        if (m_isPuzzleInvenCheck)
        {
            m_isPuzzleInvenCheck = false;
            // Restores using the last value passed to Show_GodHand, but re-reads the puzzle
            // popup's success state at this moment.
            Show_GodHand(m_isGodHandUsed);
        }
    }
}
