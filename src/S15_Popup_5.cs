/*
 * Runs a lock of three slabs. Each use of the spanner turns one slab 45 degrees clockwise and
 * advances its step counter, which wraps from 7 back to 0. The spanner is not removed from the
 * inventory. After every turn, Slab_Check tests for steps 5, 3 and 2 together, and on a match it
 * ends the puzzle, which blocks further turns.
 */
using UnityEngine;
using COMMON;
using Spine.Unity;

public class S15_Popup_5 : UI_Popup_Base
{
    [SerializeField]
    private Transform m_Slab_1;
    [SerializeField]
    private Transform m_Slab_2;
    [SerializeField]
    private Transform m_Slab_3;

    /// <summary>
    /// Step counts from the starting angle. Step n means a clockwise turn of n times 45 degrees.
    /// </summary>
    private int m_Slab_1_Index = 0;
    private int m_Slab_2_Index = 0;
    private int m_Slab_3_Index = 0;

    public void Use_Slab_1()
    {
        if (m_IsSuccess)
            return;

        if (Inventory.Shared.IsUsingItem("s5_spanner"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            // A negative z rotation turns the slab clockwise by one 45-degree step.
            m_Slab_1.Rotate(new Vector3(0, 0, -45f));
            m_Slab_1_Index += 1;

            // Eight steps make a full turn, so the counter wraps to 0 to stay in line with the
            // visual angle.
            if (m_Slab_1_Index == 8)
            {
                m_Slab_1_Index = 0;
            }

            Slab_Check();
        }
    }

    public void Use_Slab_2()
    {
        if (m_IsSuccess)
            return;

        if (Inventory.Shared.IsUsingItem("s5_spanner"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Slab_2.Rotate(new Vector3(0, 0, -45f));
            m_Slab_2_Index += 1;

            if (m_Slab_2_Index == 8)
            {
                m_Slab_2_Index = 0;
            }

            Slab_Check();
        }
    }

    public void Use_Slab_3()
    {
        if (m_IsSuccess)
            return;

        if (Inventory.Shared.IsUsingItem("s5_spanner"))
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Button);
            TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

            m_Slab_3.Rotate(new Vector3(0, 0, -45f));
            m_Slab_3_Index += 1;

            if (m_Slab_3_Index == 8)
            {
                m_Slab_3_Index = 0;
            }

            Slab_Check();
        }
    }

    private void Slab_Check()
    {
        // Needs 225, 135 and 90 degrees of clockwise turn. From a fresh start, that takes 5, 3 and
        // 2 taps on the three slabs, and every 8 extra taps on a slab bring it back to the same
        // step.
        if (m_Slab_1_Index == 5 && m_Slab_2_Index == 3 && m_Slab_3_Index == 2)
        {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Success);
            m_IsSuccess = true;
            m_SuccessFunc(0);
            Hint_Controller.GetInstance().Set_HintClear(4);
        }
    }
}
