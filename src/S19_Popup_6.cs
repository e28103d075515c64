/*
 * Runs a five-digit keypad lock: digit presses fill slots left to right, Del clears the last one,
 * and Enter compares the entered digits with m_Solution. m_NumCountList mirrors the shown digits,
 * with -1 marking an empty slot, and m_NumListIndex is the next free slot. A correct code swaps
 * the keypad for the open screen and reports success; a wrong one starts ErrorLoop, which clears
 * the entry and fades out the error screen. Common.Shared.m_isPopupAni is raised during the check
 * and blocks keypad input until that fade ends.
 */
using COMMON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// S19_Popup_6.식물용 수도꼭지
/// </summary>
public class S19_Popup_6 : UI_Popup_Base
{
	[SerializeField]
	private List<UI2DSprite>	m_NumList							= new List<UI2DSprite>();	//숫자가 입력될 리스트
	[SerializeField]
	private List<Sprite>		m_NumImageList						= new List<Sprite>();		//0~9까지의 숫자 이미지 리스트

	[SerializeField]
	private GameObject			m_ButtonObj;														//버튼 이미지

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
	private float				m_ErrorTimer;															//에러 스크린이 지난 시간
	private const string		m_Solution							= "36728";					//정답

	private StringBuilder		m_SolutionString					= new StringBuilder();		//입력한 숫자들의 문자열

	private void Start()
	{
		// Start must run before any keypad press, since Set_Num and Touch_NumPad_Del index these
		// five slots.
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
		m_NumCountList.Add(-1);
	}

	private void Set_Num(int _index)
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
		// The key sound plays even when input is blocked by a solved lock or a running popup
		// animation.
		if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni == true)
			return;

		// Caps entry at five digits; further presses are ignored until Del or a failed check frees
		// a slot.
		if (m_NumListIndex + 1 <= 5)
		{
			//m_NumList 인덱스 변경
			m_NumList[m_NumListIndex].sprite2D = m_NumImageList[_index];
			m_NumList[m_NumListIndex].gameObject.SetActive(true);

			//입력한 수 리스트 변경
			m_NumCountList[m_NumListIndex] = _index;

			m_NumListIndex++;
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
	public void Touch_NumPad_0()
	{
		Set_Num(0);
	}

	/// <summary>
	/// 이전 숫자 지우기
	/// </summary>
	public void Touch_NumPad_Del()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
		if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni == true)
			return;

		if (m_NumListIndex - 1 >= 0)
		{
			m_NumListIndex--;
			m_NumList[m_NumListIndex].gameObject.SetActive(false);

			m_NumCountList[m_NumListIndex] = -1;
		}
	}

	/// <summary>
	/// 엔터키
	/// </summary>
	public void Touch_NumPad_Enter()
	{
		SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
		SolutionCheck();
	}

	/// <summary>
	/// 해답 체크
	/// </summary>
	public void SolutionCheck()
	{
		if (m_ScreenOpen.activeSelf || Common.Shared.m_isPopupAni == true)
			return;

		m_SolutionString.Remove(0, m_SolutionString.Length);
		for (int ii = 0; ii < m_NumCountList.Count; ii++)
		{
			// Empty slots are skipped, so a short entry such as 3, 6, 7 gives "367" and simply
			// fails the comparison.
			if (m_NumCountList[ii] >= 0)
				m_SolutionString.Append(m_NumCountList[ii]);
		}

		// Blocks input while the result plays out; the success branch drops the flag at once, the
		// error branch leaves it to ErrorLoop.
		Common.Shared.m_isPopupAni = true;
		//정답일 경우
		if (m_Solution.Equals(m_SolutionString.ToString()))
		{
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_Pliers);
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Use_WateringPot);
			m_ScreenNum.SetActive(false);
			m_ScreenOpen.SetActive(true);
			m_SuccessFunc(0);
			Hint_Controller.GetInstance().Set_HintClear(5);
			Common.Shared.m_isPopupAni = false;
		}
		else
		{
			//오답일 경우
			SoundManager.GetInstance().Play_Stage_SE(eSE_InGame.eSE_S1_Water_WateringPot);
			m_ScreenError.gameObject.SetActive(true);
			StartCoroutine("ErrorLoop");
		}
	}

	/// <summary>
	/// 에러가 나왔을 때 화면변화
	/// </summary>
	/// <returns></returns>
	private IEnumerator ErrorLoop()
	{
		//숫자 리스트 초기화
		for (int ii = 0; ii < m_NumList.Count; ii++)
		{
			// Clears every shown digit and slot; m_NumCountList is indexed by m_NumList's count,
			// so m_NumList must not hold more than the five slots.
			m_NumList[ii].gameObject.SetActive(false);
			m_NumCountList[ii] = -1;
			m_NumListIndex = 0;
		}

		while (m_ErrorTimer <= m_ErrorTime)
		{
			yield return null;
			// Fades the error screen from opaque to transparent over m_ErrorTime seconds, shaped
			// by m_AnimationCurve.
			m_ScreenError.color = Color.Lerp(new Color(1F, 1F, 1F, 1F), new Color(1F, 1F, 1F, 0F),
				m_AnimationCurve.Evaluate(m_ErrorTimer / m_ErrorTime));
			m_ErrorTimer += Time.deltaTime;
		}

		// Resets the timer so the next wrong entry fades over the full duration again.
		m_ErrorTime = 1F;
		m_ErrorTimer = 0F;
		m_ScreenError.gameObject.SetActive(false);
		Common.Shared.m_isPopupAni = false;
	}

	public override void Set_Gimic(int _index = 0)
	{
		if (_index == 0)
			m_ButtonObj.SetActive(true);
	}
}
