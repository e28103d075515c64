/*
 * Lets the player turn a key by dragging around it after placing it with the c1_hidden_lever item
 * (step 1). Update converts each pointer move into an angle change and sums the changes in
 * m_AddRotateAngle. At -720, two full turns in the negative direction, the key resets, m_isSuccess
 * is set and step 0 is reported.
 */
using UnityEngine;

public class S4_Popup_6 : UI_Popup_Base {
	public GameObject m_SecretKey;

	private Camera m_UICamera;
	private Vector3 m_UITouchPos;

	private bool m_isSelect_Pendant_A;

	private float m_StartZ;
	private float m_CurAngle;
	private float m_AddRotateAngle;
	private float m_RotateAngle;

	private bool m_isSuccess;

	private void Start() {
		m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
	}

	public void Set_Pendant() {
		if (Inventory.Shared.IsUsingItem("c1_hidden_lever")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_30_s4);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);

			m_SecretKey.SetActive(true);
			m_SuccessFunc(1);
		}
	}

	private Vector3 _touchPos;
	private void Update() {
		if (m_isSuccess) {
			return;
		}

		// The key must be held, the pointer must have moved more than 0.001 world units since the
		// last sample, and the running total must lie between -720 and 0.
		if (m_isSelect_Pendant_A && Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f && m_AddRotateAngle <= 0 && m_AddRotateAngle >= -720) {
			// -180 ~ 180	
			_touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
			float angle = getAngle(m_SecretKey.transform.position.x, m_SecretKey.transform.position.y, _touchPos.x, _touchPos.y);
			float cur_Z = 180 - angle - m_StartZ;

			m_RotateAngle = cur_Z - m_CurAngle;
			m_CurAngle = cur_Z;

			// 360도 회전을 막기위해 m_RotateAngle 값에 따른 조건 처리.
			if (m_RotateAngle > 0 && m_RotateAngle < 300) {
				m_AddRotateAngle += m_RotateAngle;
			} else if (m_RotateAngle > -300 && m_RotateAngle < 0) {
				m_AddRotateAngle += m_RotateAngle;
			} else if (m_RotateAngle >= 300 && m_RotateAngle <= 360) {
				m_AddRotateAngle += (m_RotateAngle - 360);
			} else if (m_RotateAngle >= -360 && m_RotateAngle <= -300) {
				m_AddRotateAngle += (m_RotateAngle + 360);
			}

			// 최대 열쇠 각도보다 회전하려 한다면 각도 초기화.
			if (m_AddRotateAngle > 0) {
				m_AddRotateAngle = 0;
				m_SecretKey.transform.localEulerAngles = new Vector3(0, 0, 0);
			} else if (m_AddRotateAngle <= -720) {
				m_AddRotateAngle = -720;
				m_SecretKey.transform.localEulerAngles = new Vector3(0, 0, 0);
				m_isSuccess = true;
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S3_31_s74);
				m_SuccessFunc(0);
			} else {
				m_SecretKey.transform.Rotate(new Vector3(0, 0, m_RotateAngle));
			}
		}
	}

	public void Set_Press_Pendant_A() {
		if (m_isSuccess) {
			return;
		}
		
		m_isSelect_Pendant_A = true;
		// 현재 터치좌표 = 캐릭터 한테 A벡터가 있고 현재 터치 좌표에 B 벡터가 있다고 치면 
		// A벡터와 B벡터의 각도를 계산한다.
		_touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
		float angle = getAngle(m_SecretKey.transform.position.x, m_SecretKey.transform.position.y, _touchPos.x, _touchPos.y);

		// This makes m_CurAngle equal the key's current z, so grabbing the key does not jump it;
		// m_AddRotateAngle is kept across drags.
		m_StartZ = 180 - angle - m_SecretKey.transform.localEulerAngles.z;
		m_CurAngle = 180 - angle - m_StartZ;
	}

	public void Set_Release_Pendant_A() {
		m_isSelect_Pendant_A = false;
	}

	private float getAngle(float x1, float y1, float x2, float y2) {
		float x = x2 - x1;
		float y = y2 - y1;
		float angle = Mathf.Atan2(x, y);
		float ang = angle * Mathf.Rad2Deg;
		return ang;
	}
}
