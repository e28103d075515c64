/*
 * Handles the Escape (Android back) key across scenes from one persistent singleton. Open popups
 * push their GameObject onto a stack. A back press pops the top entry and sends it the
 * Pop_Hide_Popup message. With no popup open, it falls back to a per-scene action: an exit prompt,
 * the previous scene, or the in-game pause popup. SetSceneState, called as a scene starts, clears
 * the stack and chooses which fallback and in-game menu updates apply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;
using UnityEngine.SceneManagement;

public class AndroidButton_Manager : MonoBehaviour
{

    //정적 변수
    private static AndroidButton_Manager instance = null;

    /// <summary>
    /// Holds open popups with the most recent on top; the stack is non-generic, so entries are cast
    /// back to GameObject when popped.
    /// </summary>
    private Stack m_State = new Stack();
    private eSceneType m_SceneState;
    private GameObject m_CurrentObject;
    public bool m_IsTitleAniEnd;
    private bool m_isClose;

    #region Instance
    public static AndroidButton_Manager GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(AndroidButton_Manager)) as AndroidButton_Manager;

            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }
    #endregion

    #region Init
    private void OnDestroy()
    {
        m_State.Clear();
        m_State = null;
        m_CurrentObject = null;

        instance = null;
    }
    void Awake()
    {
        instance = this;

        // DontDestroyOnLoad keeps the manager and its stack alive across scene loads, which is why
        // SetSceneState clears the stack.
        DontDestroyOnLoad(this.gameObject);
    }

    public void Init()
    {
        SetSceneState(eSceneType.eTitle);
    }
    #endregion


    public void SetSceneState(eSceneType _sceneState)
    {
        m_State.Clear();
        m_SceneState = _sceneState;
    }

    void Update()
    {
        //뒤로가기 입력
        if (Input.GetKeyDown(KeyCode.Escape) && !m_isClose)
        {
            PopState();
        }
    }

    public void PushState(GameObject _object)
    {
        //팝업 오픈시 뒤로가기 이벤트 상태 저장
        m_State.Push(_object);

        if (m_SceneState == eSceneType.eInGame)
        {
            // In game, the first popup pushed onto an empty stack brings up the shared close
            // button.
            if (m_State.Count == 1)
            {
                InGameManager.GetInstance().Show_PopupCloseButton();
            }

            if (_object.name.Equals("InventoryController"))
            {
                RightTop_Menu.GetInstance().PuzzlePopup_InvenShow();
            }
        }
    }

    public void ClosePopState()
    {
        // Removes the top entry without hiding it; on an empty stack this throws
        // InvalidOperationException.
        m_State.Pop();
    }

    public void PopState()
    {
        // Back presses are ignored while a popup animation is running, so the stack is not popped
        // mid-animation.
        if (COMMON.Common.Shared.m_isPopupAni)
        {
            return;
        }

        if (m_State.Count > 0)
        {
            m_CurrentObject = (GameObject)m_State.Pop();

            // An entry that was destroyed or is already inactive is still popped, but nothing is
            // hidden.
            if (m_CurrentObject != null && m_CurrentObject.activeSelf)
            {
                if (m_SceneState == eSceneType.eInGame)
                {
                    TouchController.GetInstance().IsNoTouch = true;
                }

                m_CurrentObject.SendMessage("Pop_Hide_Popup");

                if (m_SceneState == eSceneType.eInGame)
                {
                    if (m_State.Count == 0)
                    {
                        // When the last popup closes, touch stays blocked for 0.33 s until
                        // Show_MenuButton re-enables it and restores the menu button.
                        Invoke("Show_MenuButton", 0.33f);
                    }
                    else if (m_CurrentObject.name.Equals("InventoryController"))
                    {
                        RightTop_Menu.GetInstance().PuzzlePopup_InvenHide();
                    }
                }
            }
        }
        else
        {
            //State 없을때
            if (m_SceneState == eSceneType.eTitle)
            {
                return;
            }
            else if (m_SceneState == eSceneType.eChapter)
            {
                // With no popup open in the chapter scene, the exit prompt is reached through the
                // Select_Chapter on the object named BG.
                GameObject target = GameObject.Find("BG");

                if (target != null)
                {
                    target.GetComponent<Select_Chapter>().Show_ExitPopup();
                }
            }
            else if (m_SceneState == eSceneType.eMainMenu)
            {
                StageSelectManager.GetInstance().Back_Scene();
            }
            else if (m_SceneState == eSceneType.eInGame)
            {
                InGameManager.GetInstance().Show_PausePopup();
            }
        }
    }

    private void Show_MenuButton()
    {
        TouchController.GetInstance().IsNoTouch = false;
        InGameManager.GetInstance().Show_MenuButton();
        RightTop_Menu.GetInstance().Hide_GodHand();
    }

    public int Get_StateCount()
    {
        return m_State.Count;
    }

    public eSceneType GetSceneState()
    {
        return m_SceneState;
    }


    private void OnApplicationPause(bool pauseStatus)
    {
    }
}
