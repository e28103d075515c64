/*
 * Runs a one-shot button: Set_Gimic swaps in the active button, and the first Use_Button starts
 * the working visual, disables the button collider and ends the puzzle.
 */
using UnityEngine;
using COMMON;
using Spine.Unity;

public class S15_Popup_6 : UI_Popup_Base
{
    [SerializeField]
    private GameObject m_Button_Off;
    [SerializeField]
    private GameObject m_Button_On;
    [SerializeField]
    private Collider2D m_Button_On_Collider;
    [SerializeField]
    private GameObject m_Working;

    public void Use_Button()
    {
        if (m_IsSuccess)
            return;

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);
        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_33_s204);
        
        m_Working.SetActive(true);
        m_Button_On_Collider.enabled = false;
        m_IsSuccess = true;
        m_SuccessFunc(0);
    }

    /// <summary>
    /// _index is ignored, and any call shows the on button in place of the off button.
    /// </summary>
    public override void Set_Gimic(int _index = 0)
    {
        m_Button_Off.SetActive(false);
        m_Button_On.SetActive(true);
    }
}
