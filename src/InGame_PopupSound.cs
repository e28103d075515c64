using UnityEngine;

/// <summary>
/// Plays the same big-popup effect on show and on hide.
/// </summary>
public class InGame_PopupSound : MonoBehaviour
{
    //게임 시작 팝업 사운드 출력
    public void Show_PopupSound()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Big_Popup);
    }

    //팝업 닫기 사운드 출력
    public void Hide_PopupSound()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Big_Popup);
    }
}
