/*
 * A bonnet popup. Each time it is enabled, it matches its bonnet images to the scene object
 * "car_bonnet_2". It also lets the player show the first bonnet image once, which reports step 0.
 */
using UnityEngine;

public class S3_Popup_1 : UI_Popup_Base
{
    [SerializeField]
    GameObject m_Bonnet_1;
    [SerializeField]
    GameObject m_Bonnet_2;

    void OnEnable()
    {
        var tempObj = GameObject.Find("car_bonnet_2");
        // If that object is absent, the images keep whatever state they had.
        if (tempObj != null)
        {
            if (tempObj.GetComponent< Obj_Normal_repeat>().b_canEnableSprite)
            {
                m_Bonnet_1.SetActive(false);
                m_Bonnet_2.SetActive(true);
            }
            else
            {
                m_Bonnet_1.SetActive(true);
                m_Bonnet_2.SetActive(false);
            }
        }
    }

    #region Touch_Func
    public void Set_Open_Bonnet()
    {
        SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);

        // The touch sound plays before this check, so it sounds even when nothing changes.
        if (m_Bonnet_2.activeSelf)
            return;

        if (!m_Bonnet_1.activeSelf)
        {
            m_Bonnet_1.SetActive(true);
            m_SuccessFunc(0);
        }
    }
    #endregion // Touch_Func
}
