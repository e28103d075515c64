/*
 * Swaps the renderer's image to the pendant cover sprite when Set_PendantCoverImage is called.
 */
#region NameSpace
using UnityEngine;
#endregion
public class S1_KeyLock : MonoBehaviour
{
    #region 이미지를 변경해줄 SpriteRenderer
    [SerializeField]
    SpriteRenderer m_SpriteRenderer = null;
    #endregion
    #region 펜던트가 들어갔을때 출력될 이미지
    [SerializeField]
    Sprite m_PendantCover = null;
    #endregion
    #region 펜던트 이미지 변경 함수
    public void Set_PendantCoverImage()
    {
        m_SpriteRenderer.sprite = m_PendantCover;
    }
    #endregion
}
