/*
 * A fuse box with a four-dial lock. The held fuse item is fitted into two slots, and once both
 * fuses show, the dial panel appears. Each dial press turns that dial by one eighth of a turn and
 * advances its counter. Every press then checks all four counters against two fixed settings: one
 * opens the drawer and the other clears a hint. Steps are reported through m_SuccessFunc: 0 and 1
 * for the fuses, 2 for the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class S20_Popup_3 : UI_Popup_Base
{
    [SerializeField]    Collider2D m_Fuse_1_Collider;
    [SerializeField]    Collider2D m_Fuse_2_Collider;

    [SerializeField]    GameObject m_Fuse_1;
    [SerializeField]    GameObject m_Fuse_2;

    [SerializeField]    GameObject m_ButtonListObj;
    [SerializeField]    List<Transform> m_Button_List = new List<Transform>();
    /// <summary>
    /// Position of each dial, from 0 to 7. Start fills it with four zeros, and that must happen
    /// before any dial press indexes it.
    /// </summary>
    private List<int> m_Button_Index_List = new List<int> ();

    [SerializeField]    SkeletonAnimation m_Spine_Fuse;

    [SerializeField]    GameObject m_Drawer;

    void Start()
    {
        m_Button_Index_List.Add(0);
        m_Button_Index_List.Add(0);
        m_Button_Index_List.Add(0);
        m_Button_Index_List.Add(0);
    }

    #region Touch_Func
    public void Use_Fuse_1()
    {
        if (Inventory.Shared.IsUsingItem("s10_fuse"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

            // The item name is read before RemoveUsingItem clears the held item.
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            // Disabling this slot's collider keeps the fuse from being fitted twice.
            m_Fuse_1_Collider.enabled = false;
            m_Fuse_1.SetActive(true);

            m_SuccessFunc(0);

            // Both slots are checked, so whichever fuse goes in second opens the panel.
            if ( m_Fuse_1.activeSelf && m_Fuse_2.activeSelf )
            {
                m_ButtonListObj.SetActive(true);
                m_SuccessFunc(2);
            }
        }
    }

    public void Use_Fuse_2()
    {
        if (Inventory.Shared.IsUsingItem("s10_fuse"))
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
            Inventory.Shared.RemoveUsingItem();

            m_Fuse_2_Collider.enabled = false;
            m_Fuse_2.SetActive(true);

            m_SuccessFunc(1);

            if ( m_Fuse_1.activeSelf && m_Fuse_2.activeSelf )
            {
                m_ButtonListObj.SetActive(true);
                m_SuccessFunc(2);
            }
        }
    }

    private void Use_Button( int _index )
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);

        // Each press turns the dial by -45 degrees, so eight presses make a full turn, and the
        // counter wraps at 8 to match. For example, position 7 plus one press gives 8, which is
        // reset to 0, and the dial is back at its starting angle.
        m_Button_List[_index].Rotate(new Vector3(0, 0, -45));

        m_Button_Index_List[_index]++;
        if ( m_Button_Index_List[_index] >= 8 )
            m_Button_Index_List[_index] = 0;

        SolutionCheck();
    }

    public void Use_Buton_1()
    {
        Use_Button(0);
    }

    public void Use_Buton_2()
    {
        Use_Button(1);
    }

    public void Use_Buton_3()
    {
        Use_Button(2);
    }

    public void Use_Buton_4()
    {
        Use_Button(3);
    }
    #endregion // Touch_Func

    private void SolutionCheck()
    {
        // All dials start at 0, so this needs 3, 5, 7 and 2 presses (mod 8) on dials 1 to 4. The
        // drawer is shown here and never hidden again.
        if (m_Button_Index_List[0] == 3 && m_Button_Index_List[1] == 5 && m_Button_Index_List[2] == 7 && m_Button_Index_List[3] == 2)
        {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
            m_Spine_Fuse.state.SetAnimation(0, "ani_4_2", true);

            m_Drawer.SetActive(true);
        }
        else if (m_Button_Index_List[0] == 0 && m_Button_Index_List[1] == 2 && m_Button_Index_List[2] == 6 && m_Button_Index_List[3] == 4)
        {
            // A second setting, 0, 2, 6, 4, only changes the looping animation and clears hint 8.
            // Any other setting falls back to "ani_4_1".
            m_Spine_Fuse.state.SetAnimation(0, "ani_4_3", true);

            Hint_Controller.GetInstance().Set_HintClear(8);
        }
        else
        {
            m_Spine_Fuse.state.SetAnimation(0, "ani_4_1", true);
        }
    }
}
