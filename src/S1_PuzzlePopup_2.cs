/*
 * Nine toggle buttons form a combination lock inside a popup. When the "s1_powder" item is in use,
 * each Set_TouchButton_N consumes it through Use_Powder. Otherwise the handler flips button N-1 in
 * m_ButtonOnCheckList and calls SolutionCheck. SolutionCheck compares the set of lit buttons with
 * m_Solution and, on a match, plays the unlock animation, disables the buttons and sets
 * m_isSuccess, which Open_Door later reads. Open_Door, Use_Lazor and Get_Key report progress by
 * passing 1, 0 and 2 to m_SuccessFunc.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class S1_PuzzlePopup_2 : UI_Popup_Base
{
	// 정답
	private const string m_Solution = "13568";

	public List<UI2DSprite> m_ButtonList = new List<UI2DSprite>();
	/// <summary>
	/// On/off state for the nine buttons, indexed 0 to 8; it is filled in Start, so the touch
	/// handlers need Start to have run.
	/// </summary>
	private List<bool> m_ButtonOnCheckList = new List<bool>();
	/// <summary>
	/// Only buttons 1, 3, 5, 6 and 8 own an entry here, at indices 0 to 4; each entry moves up 7.5
	/// units when its button is lit and back to zero when it is unlit.
	/// </summary>
	public List<GameObject> m_ButtonFingerList = new List<GameObject>();

	public Sprite m_ButtonOnSprite;
	public Sprite m_ButtonOffSprite;
	/// <summary>
	/// Last button index touched; each handler sets it before use, so it carries no meaning between
	/// calls.
	/// </summary>
	private int m_Index = 0;

	// 정답일때 자물쇠 푸는 스파인 애니메이션
	public Spine.Unity.SkeletonAnimation m_SkeletonAnimation;

	// 퍼즐 문
	public GameObject m_PuzzleDoor;
	// 열린 문
	public GameObject m_OpenDoor;
	// 정답여부
	private bool m_isSuccess = false;

	private Inventory m_Inventory = null;
	private SoundManager m_SoundManager = null;

	private StringBuilder m_SolutionString = new StringBuilder();

	private void Start()
	{
		if(m_Inventory == null)
		{
			m_Inventory = Inventory.Shared;
		}
		if(m_SoundManager == null)
		{
			m_SoundManager = SoundManager.GetInstance();
		}
		// m_ButtonList needs at least nine entries to match these nine flags.
		for(int i = 0; i < 9; i++)
		{
			m_ButtonOnCheckList.Add(false);
		}
	}

	public void Set_TouchButton_1()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			// Button 1 uses finger entry 0; the other handlers follow the same pattern, differing
			// only in the index and in whether a finger entry exists.
			m_Index = 0;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonFingerList[0].transform.localPosition = Vector3.zero;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonFingerList[0].transform.localPosition = new Vector3(0, 7.5f, 0);
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_2()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			m_Index = 1;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_3()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			m_Index = 2;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonFingerList[1].transform.localPosition = Vector3.zero;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonFingerList[1].transform.localPosition = new Vector3(0, 7.5f, 0);
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_4()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			m_Index = 3;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_5()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			m_Index = 4;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonFingerList[2].transform.localPosition = Vector3.zero;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonFingerList[2].transform.localPosition = new Vector3(0, 7.5f, 0);
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_6()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			m_Index = 5;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonFingerList[3].transform.localPosition = Vector3.zero;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonFingerList[3].transform.localPosition = new Vector3(0, 7.5f, 0);
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_7()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			m_Index = 6;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_8()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);

			m_Index = 7;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonFingerList[4].transform.localPosition = Vector3.zero;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonFingerList[4].transform.localPosition = new Vector3(0, 7.5f, 0);
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	public void Set_TouchButton_9()
	{
		// 가루칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_powder"))
		{
			Use_Powder();
		}
		else
		{
			// 터치 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Button);
			m_Index = 8;
			// 이미 켜져있을 때
			if(m_ButtonOnCheckList[m_Index])
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOffSprite;
				m_ButtonOnCheckList[m_Index] = false;
			}
			else
			{
				m_ButtonList[m_Index].sprite2D = m_ButtonOnSprite;
				m_ButtonOnCheckList[m_Index] = true;
			}
			SolutionCheck();
		}
	}

	private void SolutionCheck()
	{
		// Clears the reused builder so each check starts from an empty string.
		m_SolutionString.Remove(0, m_SolutionString.Length);
		for(int i = 0; i < m_ButtonOnCheckList.Count; i++)
		{
			if(m_ButtonOnCheckList[i])
			{
				// The string depends only on which buttons are lit, not on press order: lighting
				// buttons 8, 1, 6, 3 and 5 in any order gives "13568" and matches, while one extra
				// lit button such as 2 gives "123568" and fails.
				m_SolutionString.Append(i + 1);
			}
		}
		if(m_Solution.Equals(m_SolutionString.ToString()))
		{
			// 정답일때 자물쇠 해제 사운드
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Success);

			// 정답일때 자물쇠 푸는 스파인 애니메이션
			m_SkeletonAnimation.AnimationName = "<None>";
			m_SkeletonAnimation.AnimationName = "ani4_2";
			for(int i = 0; i < m_ButtonList.Count; i++)
			{
				// Disabling every button's BoxCollider2D freezes the solved state, so no later
				// touch can unlight a button, and m_isSuccess is never set back to false here.
				m_ButtonList[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			m_isSuccess = true;
		}
	}

	// 칼가루 사용
	public void Use_Powder()
	{
		// 힌트 클리어
		Hint_Controller.GetInstance().Set_HintClear(6);

		// 칼가루 사용 사운드
		m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_PictureLock_Use_Powder);

		// 아이템 사용 스프라이트
		TouchController.GetInstance().Set_Touch_UseItemSprite(m_Inventory.Get_UsingItemName(), true);

		// Shows every finger object, including those for buttons not yet lit, before the held item
		// is removed.
		for(int i = 0; i < m_ButtonFingerList.Count; i++)
		{
			m_ButtonFingerList[i].SetActive(true);
		}

		// 잡고 있는 아이템 제거
		m_Inventory.RemoveUsingItem();
	}

	public void Open_Door()
	{
		// 성공여부
		if(m_isSuccess)
		{
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockOpen);

			m_PuzzleDoor.SetActive(false);
			m_OpenDoor.SetActive(true);
			// Reached only after SolutionCheck has matched; otherwise only the locked sound plays.
			m_SuccessFunc(1);
		}
		else
		{
			m_SoundManager.Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Wardrobe_InSideLockLock);
		}
	}

	// 면도칼 사용
	public void Use_Lazor()
	{
		// 면도칼을 가지고 있으면
		if(m_Inventory.IsUsingItem("s1_razor"))
		{
			// Nothing happens unless "s1_razor" is the item in use.
			m_SuccessFunc(0);
		}
	}

	// 열쇠 획득
	public void Get_Key()
	{
		// Passes 2 unconditionally, with no item or success check.
		m_SuccessFunc(2);
	}
}
