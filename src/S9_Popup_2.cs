/*
 * Valve popup that needs both a placed pipe and a turned handle, in either order. Turning the
 * handle runs a quarter turn that can happen only once. When the turn ends, success is reported if
 * the pipe is already in place, and the damage effect plays if it is not. Placing the pipe after
 * the handle has turned reports success straight away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class S9_Popup_2 : UI_Popup_Base {

    [SerializeField] private GameObject m_Pipe;
    [SerializeField] private Transform m_Handle;

    private float m_Angle;
    private bool m_IsUseHandleCheck;

    public void Set_UsePipe() {
        if ( Inventory.Shared.IsUsingItem("s9_pipe_3") ) {
            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);
            Inventory.Shared.RemoveUsingItem();
            m_Pipe.SetActive(true);

            if ( m_IsUseHandleCheck ) {
                m_SuccessFunc(0);
            }
        }
    }

    public void Use_Handle() {
        if ( Common.Shared.m_isPopupAni ) {
            return;
        }

        if ( m_IsUseHandleCheck ) {
            return;
        }

        SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerKey);

        Common.Shared.m_isPopupAni = true;
        StartCoroutine("HandleLoop");
    }

    private IEnumerator HandleLoop() {

        // Turns at 270° per second (90 × 3), so the quarter turn takes about a third of a second.
        // On the frame that passes -90, the handle snaps to exactly -90 instead of rotating past
        // it.
        while ( m_Angle >= -90f ) {
            yield return null;

            m_Angle += -90f * Time.deltaTime * 3f;

            if ( m_Angle < -90f ) {
                m_Handle.localEulerAngles = new Vector3(0f, 0f, -90f);
            } else {
                m_Handle.Rotate(new Vector3(0f, 0f, -90f * Time.deltaTime * 3f));
            }
        }

        m_IsUseHandleCheck = true;

        Common.Shared.m_isPopupAni = false;

        if ( !m_Pipe.activeSelf ) {
            Select_Damage();
        } else {
            m_SuccessFunc(0);
        }
    }

    private void Select_Damage() {

        if ( !DamageController.IsDamage) {

            SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S3_35_s212);
            DamageController.GetInstance().Show_DamageType_1(5, DamageEnd);                        
        }
    }
    private void DamageEnd() {
    }
}
