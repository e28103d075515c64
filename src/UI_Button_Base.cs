/*
 * Swaps a button between pressed and released sprites, writing to an NGUI-style UI2DSprite when
 * one is assigned and otherwise to a SpriteRenderer.
 */
using UnityEngine;

public class UI_Button_Base : MonoBehaviour
{
    [SerializeField]
    protected Sprite m_Sprite_Pop;
    [SerializeField]
    protected Sprite m_Sprite_Push;

    [SerializeField]
    protected UI2DSprite m_Image;
    [SerializeField]
    protected SpriteRenderer m_Image_2;

    public virtual void Button_Push()
    {
        // If both images are set, only m_Image changes; if neither is set, nothing happens.
        if (m_Image != null) m_Image.sprite2D = m_Sprite_Push;
        else if (m_Image_2 != null) m_Image_2.sprite = m_Sprite_Push;
    }

    public virtual void Button_Pop()
    {
        if (m_Image != null) m_Image.sprite2D = m_Sprite_Pop;
        else if (m_Image_2 != null) m_Image_2.sprite = m_Sprite_Pop;
    }
}
