/*
 * Handles a picture frame that swaps for a second frame once the first object in affectedObjs is
 * active. Before that, touching it shakes the frame. The shake sets m_isPopupAni for its length,
 * which blocks further touches here and in any other code that checks the flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S17_Frame : Obj_ExistHidedItem {
    // 정상적으로 실행했을 때 보여줄 액자.
    [SerializeField] private GameObject m_Frame2;
    // 아이템을 안 썼을 때 보여줄 연출.
    [SerializeField] private AnimationCurve m_AnimationCurve = null;
    /// <summary>
    /// Elapsed time and total length of the shake in seconds. The shake coroutine resets both
    /// values when it ends.
    /// </summary>
    private float m_ErrorTimer = 0f;
    private float m_ErrorTime = 0.6f;




    protected override bool IsCanFind()
    {
        if (COMMON.Common.Shared.m_isPopupAni) {
            return false;
        }

        if (affectedObjs[0].activeSelf == false) {
            COMMON.Common.Shared.m_isPopupAni = true;
            // The coroutine is started by name, so renaming ErrorLoop would break this call.
            StartCoroutine("ErrorLoop");
        }
        else {
            SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);
            // Hides this frame and shows m_Frame2 in its place. Hint 6 is then cleared.
            gameObject.SetActive(false);
            m_Frame2.SetActive(true);
            Hint_Controller.GetInstance().Set_HintClear(6);
        }


        return true;
    }



    public override void Find()
    {
        if (IsCanFind()) {

        }
    }

    // 흔들려 함.
    IEnumerator ErrorLoop()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);
        while (m_ErrorTimer <= m_ErrorTime) {
            yield return null;
            // Moves the frame between two fixed local positions that differ only in y.
            // m_AnimationCurve, sampled over the elapsed fraction from 0 to 1, sets where between
            // them the frame sits.
            transform.localPosition = Vector3.Lerp(new Vector3(0.119f, 2.552f, 0), new Vector3(0.119f, 2.601f, 0), m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime ));
            m_ErrorTimer += Time.deltaTime;
        }

        m_ErrorTime = 0.6f;
        m_ErrorTimer = 0f;
        // Clearing the flag lets IsCanFind accept touches again.
        COMMON.Common.Shared.m_isPopupAni = false;
    }

}
