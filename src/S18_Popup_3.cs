/*
 * Runs a coin-operated capsule popup. After the s8_coin item is inserted, the player drags
 * m_Pendant_A around its pivot, and Update sums the drag angle until it reaches -720 degrees (two
 * full turns), which shows the prize. The drag only works between a Set_Press_Pendant_A call and a
 * Set_Release_Pendant_A call. A separate cover opens and closes, and each change reports a
 * numbered step through m_SuccessFunc. Step 4 means the prize is ready and not yet taken.
 */
using UnityEngine;
using COMMON;

public class S18_Popup_3 : UI_Popup_Base
{
	[SerializeField] GameObject			m_Pendant_A;
	[SerializeField] GameObject			m_CoinSlot_1;
	[SerializeField] GameObject			m_Coin;
	[SerializeField] GameObject			m_CoinSlot_2;
	[SerializeField] GameObject			m_Item_Gacha;

	[SerializeField] GameObject			m_CoverOff;
	[SerializeField] GameObject			m_CoverOn;

	private bool						m_IsGetItem;

	private bool						m_isSelect_Pendant_A;
	private Camera						m_UICamera;
	private Vector3						m_UITouchPos;

	private float						m_StartZ;
	private float						m_CurAngle;
	private float						m_AddRotateAngle;
	private float						m_RotateAngle;

	/// <summary>
	/// This class's own success flag, separate from the base's m_IsSuccess; once set, drags and
	/// presses stop.
	/// </summary>
	private bool						m_isSuccess;

	// Use this for initialization
	void Start ()
	{
		// Screen-to-world conversion uses the object named "Camera" found at start.
		m_UICamera = GameObject.Find("Camera").GetComponent<Camera>();
	}
	
	// 코인 사용
	public void Set_Coin()
	{
		if(Inventory.Shared.IsUsingItem("s8_coin"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_ToiletOpenClose);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();

			m_Coin.SetActive(true);

			m_SuccessFunc(0);
		}
	}

	/// <summary>
	/// Last touch point in world space; Update only acts once the pointer has moved more than 0.001
	/// units from it.
	/// </summary>
	Vector3 _touchPos;

	private void Update()
	{
		if(m_isSuccess || !m_Coin.activeSelf) return;

		// The drag is processed only while the running total is within the range 0 to -720.
		if(m_isSelect_Pendant_A && Vector3.Distance(_touchPos, m_UICamera.ScreenToWorldPoint(Input.mousePosition)) > 0.001f && m_AddRotateAngle <= 0.0f && m_AddRotateAngle >= -720.0f)
		{
			_touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
			var _Angle = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
			// Subtracting m_StartZ makes the touch angle relative to the pendant's rotation when
			// the drag began.
			var _TouchAngle = 180.0f - _Angle - m_StartZ;
			m_RotateAngle = _TouchAngle - m_CurAngle;
			m_CurAngle = _TouchAngle;

			// A jump near ±360 comes from the angle wrapping around, so it is shifted by 360; for
			// example, a step of 350 counts as -10.
			if(m_RotateAngle > 0.0f && m_RotateAngle < 300.0f)
			{
				m_AddRotateAngle += m_RotateAngle;
			}
			else if(m_RotateAngle > -300.0f && m_RotateAngle < 0.0f)
			{
				m_AddRotateAngle += m_RotateAngle;
			}
			else if(m_RotateAngle >= 300.0f && m_RotateAngle <= 360.0f)
			{
				m_AddRotateAngle += (m_RotateAngle - 360.0f);
			}
			else if(m_RotateAngle >= -360.0f && m_RotateAngle <= -300.0f)
			{
				m_AddRotateAngle += (m_RotateAngle + 360.0f);
			}

			// Turning back past the start clamps the total to 0 and resets the pendant to no
			// rotation.
			if(m_AddRotateAngle > 0.0f)
			{
				m_AddRotateAngle = 0.0f;
				m_Pendant_A.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			}
			else if(m_AddRotateAngle <= -720.0f)
			{
				// Reaching -720 completes the puzzle: the slot changes, the prize appears and step
				// 1 is reported.
				SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerLock);

				m_AddRotateAngle = -720.0f;
				m_Pendant_A.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
				m_isSuccess = true;
				m_CoinSlot_1.SetActive(false);
				m_CoinSlot_2.SetActive(true);
				m_Item_Gacha.SetActive(true);

				m_SuccessFunc(1);

				// 다음 단계 오픈
				if(m_CoverOn.activeSelf)
				{
					m_SuccessFunc(4);
				}

				Hint_Controller.GetInstance().Set_HintClear(4);
			}
			else
			{
				m_Pendant_A.transform.Rotate(new Vector3(0.0f, 0.0f, m_RotateAngle));
			}
		}
	}

	public void Set_Press_Pendant_A()
	{
		if(m_isSuccess || !m_Coin.activeSelf) return;

		m_isSelect_Pendant_A = true;

		_touchPos = m_UICamera.ScreenToWorldPoint(Input.mousePosition);

		var _Angle = getAngle(m_Pendant_A.transform.position.x, m_Pendant_A.transform.position.y, _touchPos.x, _touchPos.y);
		// This choice of m_StartZ makes m_CurAngle equal the pendant's current z angle: 180 - A -
		// (180 - A - z) = z.
		m_StartZ = 180.0f - _Angle - m_Pendant_A.transform.localEulerAngles.z;
		m_CurAngle = 180.0f - _Angle - m_StartZ;
	}

	public void Set_Release_Pendant_A()
	{
		m_isSelect_Pendant_A = false;
	}

	private float getAngle(float x1, float y1, float x2, float y2)
	{
		var _x = x2 - x1;
		var _y = y2 - y1;
		// With the arguments swapped, the angle is measured from the +y axis toward +x: a touch
		// straight above the pivot gives 0, and one straight to its right gives 90.
		var _cal = Mathf.Atan2(_x, _y);
		var _angle = _cal * Mathf.Rad2Deg;
		
		return _angle;
	}

	// 뚜껑 열기
	public void Set_CoverOff()
	{
		m_CoverOff.SetActive(false);
		m_CoverOn.SetActive(true);

		// Opening the cover after success, with the prize not yet taken, reports 4; every other
		// case reports 2.
		if(m_isSuccess && !m_IsGetItem)
		{
			m_SuccessFunc(4);
		}
		else
		{
			m_SuccessFunc(2);
		}
	}
	// 뚜껑 닫기
	public void Set_CoverOn()
	{
		m_CoverOff.SetActive(true);
		m_CoverOn.SetActive(false);

		m_SuccessFunc(3);
	}
	// 아이템 획득
	public void Get_Item()
	{
		// Once the prize is taken, reopening the cover reports 2 instead of 4.
		m_IsGetItem = true;
		m_SuccessFunc(2);
	}
}
