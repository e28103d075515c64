/*
 * Handles three steps of one popup: opening a cover, using a tube item, and a four-digit code
 * entered on a keypad. Each digit gets immediate feedback in a number-guessing style: strike when
 * it matches that position of the code, ball when it is another digit of the code, out otherwise.
 * The fourth digit triggers SolutionCheck automatically; a match opens the screen and reports
 * success step 2, a miss waits half a second before ErrorLoop clears the entry and fades the error
 * screen. Common.Shared.m_isPopupAni blocks digit input from the check until that fade ends.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// S19_Popup_7. 금붕어
/// </summary>
public class S19_Popup_7 : UI_Popup_Base
{
	[SerializeField]
	private GameObject			m_Dna_1;
	[SerializeField]
	private GameObject			m_Dna_2;
	[SerializeField]
	private GameObject			m_Dna_Bottle;

	[SerializeField]
	private GameObject			m_Monitor1;
	[SerializeField]
	private GameObject			m_Monitor2;

	[SerializeField]
	private GameObject			m_Out;														//아웃 이미지
	[SerializeField]
	private GameObject			m_Ball;														//볼 이미지
	[SerializeField]
	private GameObject			m_Strike;													//스트라이크 이미지

	[SerializeField]
	private List<UI2DSprite>	m_NumList							= new List<UI2DSprite>();	//숫자가 입력될 리스트
	[SerializeField]
	private List<Sprite>		m_NumImageList						= new List<Sprite>();		//0~9까지의 숫자 이미지 리스트

	[SerializeField]
	private GameObject			m_ScreenNum;														//숫자 키패드	
	[SerializeField]
	private UI2DSprite			m_ScreenError;														//에러 스크린
	[SerializeField]
	private GameObject			m_ScreenOpen;														//통과 스크린

	[SerializeField]
	private AnimationCurve		m_AnimationCurve;													//화면 변화 애니					

	private List<int>			m_NumCountList						= new List<int>();			//누른 숫자들이 담기는 리스트

	private int					m_NumListIndex;														//현재 몇개의 숫자를 표시했는지
	private float				m_ErrorTime							= 1F;						//에러 스크린이 얼마나 보여질 것인지
	private float				m_ErrorTimer;														//에러 스크린이 지난 시간
	private const string		m_Solution							= "6519";						//정답

	private StringBuilder		m_SolutionString					= new StringBuilder();		//입력한 숫자들의 문자열

	private void Start()
	{
		// Four slots marked -1 as empty; Set_Num and ErrorLoop index them, so Start must run
		// before any press.
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
	}

	/// <summary>
	/// 덮개 열기
	/// </summary>
	public void Open_DNA_Cover()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Success);
		m_Dna_1.SetActive(false);
		m_Dna_2.SetActive(true);
		m_SuccessFunc(0);
	}

	/// <summary>
	/// 정제수 튜브 사용
	/// </summary>
	public void Use_DNA_Bottle()
	{
		// Acts only while the tube item is the one in use: the item is removed, the monitors swap,
		// and step 1 and hint 10 are reported.
		if (Inventory.Shared.IsUsingItem("s9_tube_2"))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_PictureLock_Use_Powder);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), false);
			Inventory.Shared.RemoveUsingItem();
			m_Dna_Bottle.SetActive(true);
			m_Monitor1.SetActive(false);
			m_Monitor2.SetActive(true);
			m_SuccessFunc(1);
			Hint_Controller.GetInstance().Set_HintClear(10);
		}
	}

	private void Set_Num(int _index)
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Show_EarthWorm);
		if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni == true)
			return;

		// Caps entry at four digits; the fourth one also triggers the check below.
		if (m_NumListIndex + 1 <= 4)
		{
			//m_NumList 인덱스 변경
			m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
			m_NumList[m_NumListIndex].gameObject.SetActive(true);

			//입력한 수 리스트 변경
			m_NumCountList[m_NumListIndex] = _index;

			//아웃, 볼, 스트라이크 이미지 변경
			m_Out.SetActive(false);
			m_Ball.SetActive(false);
			m_Strike.SetActive(false);
			// The per-position digits in these branches spell out m_Solution, so changing the code
			// means changing them too; for example, entering 9 first shows a ball, since 9 is in
			// the code but not in first place.
			if (m_NumListIndex == 0)
			{
				if (m_NumCountList[m_NumListIndex] == 6)
					m_Strike.SetActive(true);
				else if (m_NumCountList[m_NumListIndex] == 5 || m_NumCountList[m_NumListIndex] == 1 || m_NumCountList[m_NumListIndex] == 9)
					m_Ball.SetActive(true);
				else
					m_Out.SetActive(true);
			}
			else if (m_NumListIndex == 1)
			{
				if (m_NumCountList[m_NumListIndex] == 5)
					m_Strike.SetActive(true);
				else if (m_NumCountList[m_NumListIndex] == 6 || m_NumCountList[m_NumListIndex] == 1 || m_NumCountList[m_NumListIndex] == 9)
					m_Ball.SetActive(true);
				else
					m_Out.SetActive(true);
			}
			else if (m_NumListIndex == 2)
			{
				if (m_NumCountList[m_NumListIndex] == 1)
					m_Strike.SetActive(true);
				else if (m_NumCountList[m_NumListIndex] == 6 || m_NumCountList[m_NumListIndex] == 5 || m_NumCountList[m_NumListIndex] == 9)
					m_Ball.SetActive(true);
				else
					m_Out.SetActive(true);
			}
			else if (m_NumListIndex == 3)
			{
				if (m_NumCountList[m_NumListIndex] == 9)
					m_Strike.SetActive(true);
				else if (m_NumCountList[m_NumListIndex] == 6 || m_NumCountList[m_NumListIndex] == 5 || m_NumCountList[m_NumListIndex] == 1)
					m_Ball.SetActive(true);
				else
					m_Out.SetActive(true);
			}

			// Advanced only after the feedback so the branches above read the slot just filled.
			m_NumListIndex++;

			//4번 눌렀을 때 정답 확인
			if (m_NumListIndex == 4)
				SolutionCheck();
		}
	}

	//1 ~ 0까지 숫자 누르는 함수들
	public void Touch_NumPad_1()
	{
		Set_Num(1);
	}
	public void Touch_NumPad_2()
	{
		Set_Num(2);
	}
	public void Touch_NumPad_3()
	{
		Set_Num(3);
	}
	public void Touch_NumPad_4()
	{
		Set_Num(4);
	}
	public void Touch_NumPad_5()
	{
		Set_Num(5);
	}
	public void Touch_NumPad_6()
	{
		Set_Num(6);
	}
	public void Touch_NumPad_7()
	{
		Set_Num(7);
	}
	public void Touch_NumPad_8()
	{
		Set_Num(8);
	}
	public void Touch_NumPad_9()
	{
		Set_Num(9);
	}

	/// <summary>
	/// 해답 체크
	/// </summary>
	public void SolutionCheck()
	{
		// Only the animation flag is checked here; entry after success is stopped by the
		// m_ScreenOpen guard in Set_Num.
		if (Common.Shared.m_isPopupAni == true)
			return;

		m_SolutionString.Remove(0, m_SolutionString.Length);
		for (int ii = 0; ii < m_NumCountList.Count; ii++)
		{
			if (m_NumCountList[ii] >= 0)
				m_SolutionString.Append(m_NumCountList[ii]);
		}

		// Raised before the outcome so digit presses stay blocked through the half-second delay
		// and the error fade.
		Common.Shared.m_isPopupAni = true;
		//정답일 경우
		if (m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bird);
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);
			m_ScreenNum.SetActive(false);
			m_ScreenOpen.SetActive(true);
			m_SuccessFunc(2);
			Hint_Controller.GetInstance().Set_HintClear(11);
			Common.Shared.m_isPopupAni = false;
		}
		else
		{
			//오답일 경우
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_DoorLock);

			// The half-second delay leaves the fourth digit's strike, ball or out image visible
			// before the entry is cleared.
			Invoke(nameof(InvokeErrorLoop), 0.5F);
		}
	}

	private void InvokeErrorLoop()
	{
		m_ScreenError.gameObject.SetActive(true);
		StartCoroutine("ErrorLoop");
	}

	/// <summary>
	/// 에러가 나왔을 때 화면변화
	/// </summary>
	/// <returns></returns>
	private IEnumerator ErrorLoop() //에러가 나왔을 때
	{
		//숫자 리스트 초기화
		for (int ii = 0; ii < m_NumList.Count; ii++)
		{
			// Resets all slots to empty; m_NumList must not hold more than the four slots in
			// m_NumCountList.
			m_NumList[ii].gameObject.SetActive(false);
			m_NumCountList[ii] = -1;
			m_NumListIndex = 0;
		}

		while (m_ErrorTimer <= m_ErrorTime)
		{
			yield return null;
			// Fades the error screen from opaque to transparent over m_ErrorTime seconds along
			// m_AnimationCurve.
			m_ScreenError.color = Color.Lerp(new Color(1F, 1F, 1F, 1F), new Color(1F, 1F, 1F, 0F),
				m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));

			m_ErrorTimer += Time.deltaTime;
		}

		m_ErrorTime = 1F;
		m_ErrorTimer = 0F;
		m_ScreenError.gameObject.SetActive(false);

		//아웃 볼 스트라이크 안보이게 추가
		m_Out.SetActive(false);
		m_Ball.SetActive(false);
		m_Strike.SetActive(false);

		// Dropped last, so input resumes only after the feedback images are hidden.
		Common.Shared.m_isPopupAni = false;
	}
}
