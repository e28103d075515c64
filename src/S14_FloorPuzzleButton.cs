/*
 * A floor button that cycles a single digit from 0 to 9 on each tap and shows the matching sprite.
 * S14_FloorPuzzle reads the value.
 */
using System.Collections.Generic;
using UnityEngine;

public class S14_FloorPuzzleButton : Obj_ExistHidedItem
{
    [SerializeField]
    private List<Sprite> m_Num_SpriteList;
    [SerializeField]
    private SpriteRenderer m_Num_SpriteRenderer;

    private int m_NumIndex;

    protected override bool IsCanFind()
    {
        // ЛчПюЕх
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_On);

        ++m_NumIndex;
        // The digit wraps, so a tap at 9 gives 0. The sprite list must therefore hold at least ten
        // entries.
        if (m_NumIndex > 9)
            m_NumIndex = 0;

        m_Num_SpriteRenderer.sprite = m_Num_SpriteList[m_NumIndex];

        return true;
    }

    public int Get_NumIndex()
    {
        return m_NumIndex;
    }

    public override void Find()
    {
        if (IsCanFind())
        {
        }
    }
}
