/*
 * HP menu button: keeps its label and the shop label in step with UserData.hp, and swaps sprites
 * and plays a sound when pressed.
 */
using UnityEngine;
using COMMON;

public class Menu_Hp : MonoBehaviour
{
    [SerializeField]
    private Sprite m_Sprite_Pop;
    [SerializeField]
    private Sprite m_Sprite_Push;
    [SerializeField]
    private UI2DSprite m_Image;
    [SerializeField]
    private UILabel m_Text_Count;
    [SerializeField]
    private UILabel m_Shop_Text_Count;

    private void Start()
    {
        // Set_Hp is registered so it can run when hp changes. It is also called once directly, so
        // the labels are filled at start.
        UserData.RegisterHpCountHandler(Set_Hp, false);
        Set_Hp();
    }
    public void Set_Hp()
    {
        m_Text_Count.text = UserData.hp.ToString();
        m_Shop_Text_Count.text = m_Text_Count.text;
    }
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
