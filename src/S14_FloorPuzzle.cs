/*
 * Manages a four-digit floor code. Set_OpenCover hides each cover and enables the collider at the
 * same index, so the collider list must be at least as long as the cover list.
 * Get_FloorPuzzleCheck reads the first four S14_FloorPuzzleButton digits. Set_LeverSuccess
 * disables every button collider and hides the glass laser.
 */
using System.Collections.Generic;
using UnityEngine;

public class S14_FloorPuzzle : Obj_ExistHidedItem
{
    [SerializeField]
    private List<GameObject> m_FloorButton_CoverList;
    [SerializeField]
    private List<Collider2D> m_FloorButton_ColliderList;
    [SerializeField]
    private List<S14_FloorPuzzleButton> m_FloorButton_ScriptList;
    [SerializeField]
    private GameObject m_Glass_Laser;

    protected override bool IsCanFind()
    {
        return true;
    }

    public void Set_OpenCover()
    {
        for (int i = 0; i < m_FloorButton_CoverList.Count; ++i)
        {
            m_FloorButton_CoverList[i].SetActive(false);
            m_FloorButton_ColliderList[i].enabled = true;
        }
    }

    // 4 3 2 8
    public bool Get_FloorPuzzleCheck()
    {
        // Each button starts at 0 and advances once per tap. Matching takes 4, 3, 2 and 8 taps on
        // the first four buttons (or 10 more each). Later list entries are not checked.
        if (m_FloorButton_ScriptList[0].Get_NumIndex() == 4 && m_FloorButton_ScriptList[1].Get_NumIndex() == 3 &&
            m_FloorButton_ScriptList[2].Get_NumIndex() == 2 && m_FloorButton_ScriptList[3].Get_NumIndex() == 8)
        {
            return true;
        }

        return false;
    }

    public void Set_LeverSuccess()
    {
        for (int i = 0; i < m_FloorButton_ColliderList.Count; ++i)
        {
            m_FloorButton_ColliderList[i].enabled = false;
        }
        m_Glass_Laser.SetActive(false);
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
