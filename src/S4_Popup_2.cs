/*
 * Handles two pendant slots and a rotation puzzle. Set_Pendant consumes the pendant item in use:
 * pendant A is shown and code 0 reported, while pendant B is shown, the axe image swapped and
 * codes 3 and 4 reported. While pendant A is pressed, Update turns it to follow the pointer and
 * sums the turned angle. Two full turns (720 degrees) in the counted direction end the puzzle,
 * swap the sword image and report code 1; Get_Sword and Get_Axe report codes 2 and 5.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class S4_Popup_2 : UI_Popup_Base
{
	#region 변수들

	public GameObject m_Pendant_A;
	public GameObject m_Pendant_B;
	public GameObject m_Sword_1;
	public GameObject m_Sword_2;
	public GameObject m_Axe_1;
	public GameObject m_Axe_2;

	private bool m_isSelect_Pendant_A = false;

	private Camera m_UICamera;
	private Vector3 m_UITouchPos;

	private float m_StartZ;
	private float m_CurAngle;
	private float m_AddRotateAngle = 0;
	private float m_RotateAngle = 0;

	private bool m_isSuccess = false;

	private Vector3 _touchPos;

	#endregion

	private void Start()
	{
		// Set_Press_Pendant_A and Update convert pointer positions through this camera.
		m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
	}

	public void Set_Pendant()
	{
		if (Inventory.Shared.IsUsingItem ("s4_pendant_a_3")) {
			/* 사운드 */
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_PassButton);

			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);

			Inventory.Shared.RemoveUsingItem ();

			m_Pendant_A.SetActive(true);
			m_SuccessFunc.Invoke(0);
		}
		else if (Inventory.Shared.IsUsingItem ("s4_pendant_b")) {
			/* 사운드 */
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_PassButton);
			SoundManager.GetInstance ().Play_Stage_SE (COMMON.eSE_InGame.eSE_S1_PassLock);

			TouchController.GetInstance ().Set_Touch_UseItemSprite (Inventory.Shared.Get_UsingItemName (), true);

			Inventory.Shared.RemoveUsingItem ();

			m_Pendant_B.SetActive(true);
			m_Axe_1.SetActive (false);
			m_Axe_2.SetActive (true);
			m_SuccessFunc.Invoke(3);
			m_SuccessFunc.Invoke(4);

			// 목걸이로 도끼 손잡이 만들부 튜토리얼 종료
			Hint_Controller.GetInstance().Set_HintClear(4);
		}
	}

	void Update()
	{
		if (m_isSuccess == true)
			return;

		if (m_isSelect_Pendant_A == true)
		{
			// Skips frames in which the pointer moved no more than 0.001 world units.
			if (Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f)
			{
				if (m_AddRotateAngle >= 0 && m_AddRotateAngle <= 720)
				{
					_touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
					var angle = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
					var revComAngle = 180f - angle - m_StartZ;

					m_RotateAngle = revComAngle - m_CurAngle;
					m_CurAngle = revComAngle;

					// Deltas are unwrapped across the ±180 jump of Atan2. Turning past straight
					// down changes the angle from 179 to -179, a delta of 358, which the third
					// branch counts as 358 - 360 = -2.
					if (m_RotateAngle > 0f && m_RotateAngle < 300)
					{
						m_AddRotateAngle += m_RotateAngle;
					}
					else if( m_RotateAngle > -300 && m_RotateAngle < 0 )
					{
						m_AddRotateAngle += m_RotateAngle;
					}
					else if (m_RotateAngle >= 300 && m_RotateAngle <= 360)
					{
						m_AddRotateAngle += (m_RotateAngle - 360);
					}
					else if (m_RotateAngle >= -360 && m_RotateAngle <= -300)
					{
						m_AddRotateAngle += (m_RotateAngle + 360);
					}

					// Turning back past the start pins the total at 0 and snaps the pendant to
					// zero rotation.
					if (m_AddRotateAngle < 0)
					{
						m_AddRotateAngle = 0;
						m_Pendant_A.transform.localEulerAngles = new Vector3(0, 0, 0);
					}
					else if (m_AddRotateAngle > 720)
					{
						m_AddRotateAngle = 720;
						m_Pendant_A.transform.localEulerAngles = new Vector3(0, 0, 0);
						m_isSuccess = true;
						/* 이미지 교체*/
						m_Sword_1.SetActive(false);
						m_Sword_2.SetActive(true);
						m_SuccessFunc.Invoke(1);

						SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PassLock);
					}
					else
					{
						m_Pendant_A.transform.Rotate(new Vector3(0f, 0f, m_RotateAngle));
					}
				}
			}
		}
	}

	public void Set_Press_Pendant_A()
	{
		if (m_isSuccess == true)
			return;

		m_isSelect_Pendant_A = true;

		_touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
		float angle = getAngle(m_Pendant_A.transform.position.x,m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
		// m_StartZ ties the pointer's angle to the pendant's current rotation, so m_CurAngle
		// starts equal to localEulerAngles.z and the first drag does not jump.
		m_StartZ = 180f - angle - m_Pendant_A.transform.localEulerAngles.z;
		m_CurAngle = 180f - angle - m_StartZ;
	}

	public void Set_Release_Pendant_A()
	{
		m_isSelect_Pendant_A = false;
	}

	private float getAngle(float x1, float y1, float x2, float y2)
	{
		float x = x2 - x1;
		float y = y2 - y1;

		// Atan2 with x first measures the angle from the +y axis toward +x, in the range -180 to
		// 180 degrees.
		var r = Mathf.Atan2(x, y);
		// radian -> degree
		var angle = r * Mathf.Rad2Deg;
		return angle;
	}


	/// <summary>
	/// Maps a world point seen by the main camera to the matching point in the UI camera's world
	/// space.
	/// </summary>
	private Vector3 Get_UICameraPos(Vector3 _worldPos)
	{
		Vector2 fixedPosition = Camera.main.WorldToScreenPoint(_worldPos);
		return m_UICamera.ScreenToWorldPoint(new Vector2(fixedPosition.x, fixedPosition.y));
	}

	public void Get_Sword()
	{
		Hint_Controller.GetInstance().Set_HintClear(0);

		m_SuccessFunc.Invoke(2);
	}

	public void Get_Axe()
	{
		m_SuccessFunc.Invoke(5);
	}
}
