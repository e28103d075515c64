/*
 * Runs room transitions through an animator. A move call records the target room, blocks touch,
 * turns off camera bounds and fires the ChangeRoom trigger. MoveRoom then places the camera target
 * for that room. MoveRoomEnd restores the bounds, the screen size and touch. Rooms are numbered
 * from 1 and sit 35 units apart on x.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class ChangeRoom : MonoBehaviour {
	public static ChangeRoom Shared {
		get {
			return m_Instance;
		}
	}
	private static ChangeRoom m_Instance = null;
	[SerializeField]
	ProCamera2DNumericBoundaries m_ProCamera2DNumericBoundaries = null;
	Animator m_Animator;
	int m_MoveRoomNum = 1;
	void Awake()
	{
		m_Instance = this;
		m_Animator = GetComponent<Animator>();
	}

	public void Set_MoveNextRoom(int _roomNum, bool _isNoSound = false) {
		if(!_isNoSound) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_DoorMove);
		}
		TouchController.GetInstance().IsNoTouch_NoProCamera = true;
		m_MoveRoomNum = _roomNum;
		m_Animator.SetTrigger("ChangeRoom");
		m_ProCamera2DNumericBoundaries.UseNumericBoundaries = false;
	}

	public void Set_PrevMoveRoom() {
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_DoorMove);
		TouchController.GetInstance().IsNoTouch_NoProCamera = true;
		// Steps back from the last recorded room, so room 3 becomes room 2.
		m_MoveRoomNum--;
		m_Animator.SetTrigger("ChangeRoom");
		m_ProCamera2DNumericBoundaries.UseNumericBoundaries = false;
	}

	public void MoveRoom() {
		// Room n sits at x = 35*(n-1): room 3 gives x = 70 and room 1 gives 0.
		GameObject.Find("CameraTarget").transform.localPosition = new Vector3(35 * (m_MoveRoomNum-1), 0.4f, 0);
		Camera.main.SendMessage("Set_CameraSize");
	}

	public void MoveRoomEnd() {
		m_ProCamera2DNumericBoundaries.UseNumericBoundaries = true;
		ProCamera2D.Instance.CalculateScreenSize();
		TouchController.GetInstance().IsNoTouch_NoProCamera = false;
	}

	public int Get_RoomNum() {
		return m_MoveRoomNum;
	}
}
