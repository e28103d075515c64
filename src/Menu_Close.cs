/*
 * Close button that swaps pressed and released sprites on either a UI2DSprite or a SpriteRenderer,
 * and plays the button sound.
 */
using UnityEngine;
using COMMON;

public class Menu_Close : MonoBehaviour
{
    [SerializeField]
    private Sprite m_Sprite_Pop;
    [SerializeField]
    private Sprite m_Sprite_Push;
    [SerializeField]
    private UI2DSprite m_Image;
    [SerializeField]
    private SpriteRenderer m_Image_2;
    public void Button_Push()
    {
        // The UI2DSprite is used when it is assigned. The SpriteRenderer is used only when it is
        // not. If neither is assigned, nothing changes.
        if(m_Image != null)
        m_Image.sprite2D = m_Sprite_Push;
        else if(m_Image_2 != null)
        m_Image_2.sprite = m_Sprite_Push;
    }
    public void Button_Pop()
    {
        if (m_Image != null)
            m_Image.sprite2D = m_Sprite_Pop;
        else if (m_Image_2 != null)
            m_Image_2.sprite = m_Sprite_Pop;
    }
    public void Button_Sound()
    {
        SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
    }
}
