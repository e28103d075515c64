/*
 * Moves an earthworm between four fixed local positions in an endless coroutine. It pops up at a
 * random spot with a sound, plays one of four idle animations for a matching time, then plays a
 * hide animation, and repeats. Enabling restarts the cycle from an off-screen position, and
 * disabling stops it and parks the worm off-screen again.
 */
#region NameSpace
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
#endregion
public class S1_EarthWorm : MonoBehaviour
{
    #region 지렁이 나오고 들어갈 순서
    #region S1_01지렁이 애니메이션 정보
    public SkeletonAnimation m_SkeletonAnimation;
    #endregion
    #region S1_01지렁이 충돌박스
    public BoxCollider2D m_BoxCollider2D;
    #endregion
    #region S1_01 지렁이 랜덤 생성 인덱스
    private int m_RandIndex;
    #endregion
    #region S1_01지렁이가 움직일 좌표 리스트
    private List<Vector3> m_MovePos = new List<Vector3>();
    #endregion
    #region S1_01지렁이가 처음으로 생성될때
    private bool m_isStart = true;
    #endregion
    #region S1_01지렁이 활성화 했을때 움직임을 설정하는 구간
    void OnEnable()
    {
        // Parked at (-5000, -5000) until the coroutine's first half-second wait ends and it picks
        // a spot.
        transform.localPosition = new Vector3(-5000, -5000, 0);
        // The position list persists across disables, so it is filled only on the first enable.
        if (m_MovePos.Count <= 0)
        {
            m_MovePos.Add(new Vector3(-214, 35, 0));
            m_MovePos.Add(new Vector3(-74, 93, 0));
            m_MovePos.Add(new Vector3(69, -86, 0));
            m_MovePos.Add(new Vector3(240, 2, 0));
        }
        m_isStart = true;
        // Started by name, so the coroutine method must keep the name WormMove.
        StopAllCoroutines();
        StartCoroutine("WormMove");
    }
    #endregion
    #endregion

    #region 지렁이
    #region S1_01지렁이의 Move 코루틴
    IEnumerator WormMove()
    {
        // The wait objects are created once per run and reused on every pass of the loop.
        WaitForSeconds _MoveUp = new WaitForSeconds(0.333f);
        WaitForSeconds _Idle_1 = new WaitForSeconds(1.0f);
        WaitForSeconds _Idle_2 = new WaitForSeconds(0.5f);
        WaitForSeconds _Idle_3 = new WaitForSeconds(1.5f);
        WaitForSeconds _Idle_4 = new WaitForSeconds(2.0f);
        WaitForSeconds _MoveDown = new WaitForSeconds(0.5f);
        if (m_isStart)
        {
            m_SkeletonAnimation.AnimationName = "<None>";
            m_SkeletonAnimation.AnimationName = "ani_3_6";
            m_isStart = false;
        }
        while (true)
        {
            yield return _MoveDown;
            // Random.Range with integers excludes the upper bound, giving 0 to 3, one index for
            // each entry of m_MovePos.
            m_RandIndex = Random.Range(0, 4);
            this.transform.localPosition = m_MovePos[m_RandIndex];
            m_SkeletonAnimation.AnimationName = "ani_3_5";
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Show_EarthWorm);
            yield return _MoveUp;
            // Each idle animation pairs with its own wait: ani_3_1 1 s, ani_3_2 0.5 s, ani_3_3 1.5
            // s and ani_3_4 2 s; the pop-up itself takes 0.333 s and the hidden pause 0.5 s.
            int _randIdle = Random.Range(0, 4);
            if (_randIdle == 0)
            {
                m_SkeletonAnimation.AnimationName = "ani_3_1";
                yield return _Idle_1;
            }
            else if (_randIdle == 1)
            {
                m_SkeletonAnimation.AnimationName = "ani_3_2";
                yield return _Idle_2;
            }
            else if (_randIdle == 2)
            {
                m_SkeletonAnimation.AnimationName = "ani_3_3";
                yield return _Idle_3;
            }
            else if (_randIdle == 3)
            {
                m_SkeletonAnimation.AnimationName = "ani_3_4";
                yield return _Idle_4;
            }
            m_SkeletonAnimation.AnimationName = "ani_3_6";
        }
    }
    #endregion
    #region S1_01지렁이 비활성화
    void OnDisable()
    {
        StopAllCoroutines();
        transform.localPosition = new Vector3(-5000, -5000, 0);
    }
    #endregion
    #endregion
}
