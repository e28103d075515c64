/*
 * Turns mouse or touch taps into game actions. On release it ignores taps blocked by an open popup
 * state or the no-touch flag. It counts a press and release within 0.05 UI-world units as a tap. A
 * tap raycasts through TouchHand, then shows the held item icon or the Spine touch animation at
 * the tapped point. Set_Touch_UseItemSprite arms the item icon for the next tap. The two no-touch
 * properties differ only in whether they also switch the camera controller off and on.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using COMMON;

public class TouchController : MonoBehaviour {

	private static TouchController instance = null;
    public Camera m_UICamera;
	public Transform m_Touch;
	public Animator m_Touch_UseItem;
	SpriteRenderer m_Touch_UseItemSprite;
	SkeletonAnimation m_Spine_Touch;
	public InGame_CameraController m_InGame_CameraController;
	bool m_isNoTouch;
	public bool m_isTouching;
	public bool m_isUseItemTouch;
	Vector3 m_TouchBegan = Vector3.zero;

	void OnDestroy()
	{
		m_UICamera = null;
		m_Touch = null;
		m_Touch_UseItem = null;
		m_Touch_UseItemSprite = null;
		m_Spine_Touch = null;
	}

	public static TouchController GetInstance()
	{
		if( !instance ) {
			instance = FindObjectOfType(typeof( TouchController )) as TouchController;
			if( !instance ) {
				Debug.LogError ("Singleton Error");
			}
		}

		return instance;
			
	}
	void Awake()
	{
		m_Spine_Touch = m_Touch.GetComponent<SkeletonAnimation>();
		m_Touch_UseItemSprite = m_Touch_UseItem.GetComponent<SpriteRenderer>();
	}
	public bool IsNoTouch {
		get {
			return m_isNoTouch;
		}
		set {
			m_isNoTouch = value;
			if (m_isNoTouch) {
				m_InGame_CameraController.Set_ProCameraOff();
			}
			else {
				m_InGame_CameraController.Set_ProCameraOn();
			}
		}
	}
	public bool IsNoTouch_NoProCamera {
		get {
			return m_isNoTouch;
		}
		set {
			m_isNoTouch = value;
		}
	}
	void Update()
	{
		// TouchRaycast
		if(Input.GetMouseButtonDown(0))
		{
			// Records that a press began during a popup animation; the release clears it.
			if(Common.Shared.m_isPopupAni) {
				Common.Shared.m_isPopupAni_TouchCheck = true;
			}
			m_TouchBegan = m_UICamera.ScreenToWorldPoint(Input.mousePosition);;
		}
		if(Input.GetMouseButtonUp(0))
		{
			Common.Shared.m_isPopupAni_TouchCheck = false;
			// Any stacked popup state blocks taps.
			if(AndroidButton_Manager.GetInstance().Get_StateCount() > 0 || m_isNoTouch) {
				return;
			}
			Vector3 m_TouchEnded = m_UICamera.ScreenToWorldPoint(Input.mousePosition);;
			// A press that moved more than 0.05 units is a drag and does nothing here.
			if(Vector3.Distance(m_TouchBegan, m_TouchEnded) <= 0.05f ) {
				Vector3 hexSpot = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				m_Touch.GetComponent<TouchHand>().CastRay();
				if(m_isUseItemTouch) {
					// Resets an icon left shrunk on the UI layer by the popup path of
					// Set_Touch_UseItemSprite.
					if(m_Touch_UseItem.transform.localScale.x < 0.5f) {
						m_Touch_UseItem.transform.localScale = new Vector3(1f, 1f, 1f);
						m_Touch_UseItem.gameObject.layer = LayerMask.NameToLayer("Default");
					}

					m_Touch_UseItem.gameObject.SetActive(true);
					m_Touch_UseItem.transform.position = new Vector3(hexSpot.x, hexSpot.y, 0f);
					m_Touch_UseItem.SetTrigger("Show");
				}
				else {
					m_Touch.transform.position = new Vector3(hexSpot.x, hexSpot.y, 0f);
					m_Spine_Touch.AnimationName = "<None>";
					m_Spine_Touch.AnimationName = "touch";
				}
				m_isTouching = true;
				// The item icon lasts one tap: the next tap shows the hand unless an item is set
				// again.
				m_isUseItemTouch = false;
			}
		}

	}
		public void Set_Touch_UseItemSprite (string _itemName, bool _popup = false) {
			if(_itemName == null) {
				return;
			}
			m_Touch_UseItemSprite.sprite = InGame_DataList.GetInstance().Get_InvenItem(_itemName);
			m_isUseItemTouch = true;
			
			if(_popup) {
				Vector3 hexSpot = m_UICamera.ScreenToWorldPoint(Input.mousePosition);
				m_Touch_UseItem.gameObject.SetActive(true);
				m_Touch_UseItem.transform.position = new Vector3(hexSpot.x, hexSpot.y, 0f);
				m_Touch_UseItem.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
				m_Touch_UseItem.gameObject.layer = LayerMask.NameToLayer("UI");
				m_Touch_UseItem.SetTrigger("Show");
				// The popup path shows the icon at once, so it clears the flag and the next tap
				// shows the hand.
				m_isUseItemTouch = false;
			}
		}
		
		public void Set_TouchEnd() {
			m_isTouching = false;
		}
		
		float getAngle(float x1, float y1, float x2, float y2) {
			float dx = x2 - x1;
			float dy = y2 - y1;
			float rad = Mathf.Atan2(dx, dy);
			float angle = rad * Mathf.Rad2Deg;

			return angle;
		}
}
