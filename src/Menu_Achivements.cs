/*
 * Achievements menu button: swaps between pressed and released sprites and plays the button sound.
 */
using UnityEngine;
using COMMON;

public class Menu_Achivements : MonoBehaviour
{
    [SerializeField]
    private Sprite m_Sprite_Pop;
    [SerializeField]
    private Sprite m_Sprite_Push;
    [SerializeField]
    private UI2DSprite m_Image;
    [SerializeField]
    private GameObject m_Spine_Achivements;
    public void Button_Push()
    {
        m_Image.sprite2D = m_Sprite_Push;
    }
    public void Button_Pop()
    {
        m_Image.sprite2D = m_Sprite_Pop;
    }
    public void Button_Sound()
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
    }
}
