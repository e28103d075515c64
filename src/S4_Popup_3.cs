/*
 * Runs a light-memory puzzle. Filling three bulb sockets with the s4_bulb item enables an
 * on-button, and pressing it flashes bulbs in a fixed six-step order. Six prompt lights then ask
 * the player to click the bulb that flashed at a given step, checked against two index tables
 * filled in Start. A wrong click fades its prompt, plays a damage effect and returns to the
 * on-button; six right clicks fade every light and activate m_Successs_Drawer.
 * COMMON.Common.Shared.m_isPopupAni is held true while each coroutine runs, which makes the click
 * handlers ignore input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class S4_Popup_3 : UI_Popup_Base {
	/// <summary>
	/// The sprite and collider change together: sprite 1 with the collider on after the last bulb
	/// is placed, after Push_Off_Button and after DamageEnd, and sprite 0 with it off while the
	/// sequence plays.
	/// </summary>
	[SerializeField] private UI2DSprite m_On_Button;

	[SerializeField] private List<Sprite> m_BulbSpriteList = new List<Sprite>();
	/// <summary>
	/// Four bulbs addressed by the values 0–3 in m_BulbPuzzleIndex; slots 1–3 are activated by
	/// Set_Bulb_2..4, and slot 0 is never activated here.
	/// </summary>
	[SerializeField] private List<UI2DSprite> m_BulbList = new List<UI2DSprite>();

	[SerializeField] private List<Sprite> m_On_ButtonSpriteList = new List<Sprite>();
	[SerializeField] private List<Collider2D> m_ButtonColliderList = new List<Collider2D>();

	[SerializeField] private List<Sprite> m_LightSpriteList = new List<Sprite>();
	/// <summary>
	/// Indexed 0–5 by sequence step. Light sprite 0 marks the active prompt, 2 a correct answer and
	/// 1 a wrong one.
	/// </summary>
	[SerializeField] private List<UI2DSprite> m_LightList = new List<UI2DSprite>();

	[SerializeField] private GameObject m_Successs_Drawer;
	[SerializeField] private Spine.Unity.SkeletonAnimation m_Spine_Posion;

	/// <summary>
	/// Current prompt, 0 to 6, used as an index into m_BulbPuzzleSuccessIndex; it reaches 6 only
	/// after the sixth correct click, and DamageEnd resets it to 0.
	/// </summary>
	private int m_PuzzleSiccessIndex;
	private List<int> m_BulbPuzzleIndex = new List<int>();
	private List<int> m_BulbPuzzleSuccessIndex = new List<int>();

	[SerializeField] private AnimationCurve m_AnimationCurve;

	/// <summary>
	/// m_SuccessTimer is cleared only by Push_On_Button, so the single fade in each round starts
	/// from zero.
	/// </summary>
	private float m_SuccessTime = 1.5f;
	private float m_SuccessTimer;
	private bool m_IsPuzzleStart;

	private void Start() {
		// m_BulbPuzzleIndex[i] is the bulb flashed at step i, and m_BulbPuzzleSuccessIndex[k] is
		// the step asked about at prompt k. Example: prompt 0 asks about step 2, which flashed
		// bulb 1, so button 2 is correct; tracing all six prompts gives buttons 2, 4, 3, 4, 1, 3.
		m_BulbPuzzleIndex.Add(3);
		m_BulbPuzzleIndex.Add(0);
		m_BulbPuzzleIndex.Add(1);
		m_BulbPuzzleIndex.Add(2);
		m_BulbPuzzleIndex.Add(3);
		m_BulbPuzzleIndex.Add(2);

		m_BulbPuzzleSuccessIndex.Add(2);
		m_BulbPuzzleSuccessIndex.Add(4);
		m_BulbPuzzleSuccessIndex.Add(5);
		m_BulbPuzzleSuccessIndex.Add(0);
		m_BulbPuzzleSuccessIndex.Add(1);
		m_BulbPuzzleSuccessIndex.Add(3);
	}

	/// <summary>
	/// Acts only while socket 1 is empty and s4_bulb is selected: it consumes the item, shows the
	/// bulb and reports step 0. Set_Bulb_3 and Set_Bulb_4 do the same for sockets 2 and 3 and
	/// report steps 1 and 2.
	/// </summary>
	public void Set_Bulb_2() {
		if (!m_BulbList[1].gameObject.activeSelf && Inventory.Shared.IsUsingItem("s4_bulb")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();

			m_BulbList[1].gameObject.SetActive(true);
			Check_Bulb();
			m_SuccessFunc(0);
		}
	}

	public void Set_Bulb_3() {
		if (!m_BulbList[2].gameObject.activeSelf && Inventory.Shared.IsUsingItem("s4_bulb")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();

			m_BulbList[2].gameObject.SetActive(true);
			Check_Bulb();
			m_SuccessFunc(1);
		}
	}

	public void Set_Bulb_4() {
		if (!m_BulbList[3].gameObject.activeSelf && Inventory.Shared.IsUsingItem("s4_bulb")) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_ToiletOpenClose);
			TouchController.GetInstance().Set_Touch_UseItemSprite(Inventory.Shared.Get_UsingItemName(), true);
			Inventory.Shared.RemoveUsingItem();

			m_BulbList[3].gameObject.SetActive(true);
			Check_Bulb();
			m_SuccessFunc(2);
		}
	}

	private void Check_Bulb() {
		// Passes only once all three filled sockets are active, whatever order they were filled
		// in.
		if (m_BulbList[1].gameObject.activeSelf && m_BulbList[2].gameObject.activeSelf && m_BulbList[3].gameObject.activeSelf) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
			m_On_Button.GetComponent<Collider2D>().enabled = true;
			m_On_Button.sprite2D = m_On_ButtonSpriteList[1];
		}
	}

	/// <summary>
	/// The shared flag and the disabled puzzle colliders keep clicks out while LightLoop plays.
	/// </summary>
	public void Push_On_Button() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
		m_On_Button.GetComponent<Collider2D>().enabled = false;
		m_On_Button.sprite2D = m_On_ButtonSpriteList[0];

		COMMON.Common.Shared.m_isPopupAni = true;

		Set_Off_PuzzleButton();
		m_SuccessTimer = 0.0f;
		StartCoroutine("LightLoop");
	}

	public void Push_Off_Button() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
		m_On_Button.GetComponent<Collider2D>().enabled = true;
		m_On_Button.sprite2D = m_On_ButtonSpriteList[1];
	}

	/// <summary>
	/// Each step lights bulb m_BulbPuzzleIndex[i] and light i for 0.9 s, so the sequence runs 5.4
	/// s, then pauses 1 s before the puzzle buttons are enabled and the current prompt appears
	/// (light slot 2 when the index is 0).
	/// </summary>
	private IEnumerator LightLoop() {
		WaitForSeconds _WaitForSeconds = new WaitForSeconds(0.9f);
		for (int i = 0; i < 6; i++) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
			m_BulbList[m_BulbPuzzleIndex[i]].sprite2D = m_BulbSpriteList[1];
			m_LightList[i].gameObject.SetActive(true);
			m_LightList[i].sprite2D = m_LightSpriteList[0];
			yield return _WaitForSeconds;
			m_BulbList[m_BulbPuzzleIndex[i]].sprite2D = m_BulbSpriteList[0];
			m_LightList[i].gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(1.0f);
		Set_On_PuzzleButton();

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
		m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].gameObject.SetActive(true);
		m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[0];
		COMMON.Common.Shared.m_isPopupAni = false;
		m_IsPuzzleStart = true;
	}

	private void Set_On_PuzzleButton() {
		for (int i = 0; i < m_ButtonColliderList.Count; i++) {
			m_ButtonColliderList[i].enabled = true;
		}
	}

	private void Set_Off_PuzzleButton() {
		for (int i = 0; i < m_ButtonColliderList.Count; i++) {
			m_ButtonColliderList[i].enabled = false;
		}
	}

	/// <summary>
	/// Button N shows bulb N-1 lit while held, provided that bulb is active, in any puzzle phase.
	/// </summary>
	public void Press_PuzzleButton_1() {
		if (m_BulbList[0].gameObject.activeSelf) {
			m_BulbList[0].sprite2D = m_BulbSpriteList[1];
		}
	}

	public void Release_PuzzleButton_1() {
		if (m_BulbList[0].gameObject.activeSelf) {
			m_BulbList[0].sprite2D = m_BulbSpriteList[0];
		}
	}

	public void Click_PuzzleButton_1() {
		// The sound plays before the guard, so blocked clicks still make it.
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);

		if (!m_IsPuzzleStart || COMMON.Common.Shared.m_isPopupAni) {
			return;
		}

		// Example: at prompt 1 the step is 4, which flashed bulb 3, so only Click_PuzzleButton_4
		// passes this test.
		if (m_BulbPuzzleIndex[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]] == 0) {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[2];
			m_PuzzleSiccessIndex++;

			// Values 1–5 show the next prompt; after the sixth correct click the index is 6 and
			// the success fade starts instead.
			if (m_PuzzleSiccessIndex <= 5) {
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].gameObject.SetActive(true);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[0];
			} else {
				COMMON.Common.Shared.m_isPopupAni = true;
				StartCoroutine("SuccessLoop");
			}
		} else {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[1];
			COMMON.Common.Shared.m_isPopupAni = true;
			StartCoroutine("FailLoop");
		}
	}

	public void Press_PuzzleButton_2() {
		if (m_BulbList[1].gameObject.activeSelf) {
			m_BulbList[1].sprite2D = m_BulbSpriteList[1];
		}
	}

	public void Release_PuzzleButton_2() {
		if (m_BulbList[1].gameObject.activeSelf) {
			m_BulbList[1].sprite2D = m_BulbSpriteList[0];
		}
	}

	/// <summary>
	/// Same as Click_PuzzleButton_1, but expects bulb 1.
	/// </summary>
	public void Click_PuzzleButton_2() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);

		if (!m_IsPuzzleStart || COMMON.Common.Shared.m_isPopupAni) {
			return;
		}

		if (m_BulbPuzzleIndex[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]] == 1) {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[2];
			m_PuzzleSiccessIndex++;

			if (m_PuzzleSiccessIndex <= 5) {
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].gameObject.SetActive(true);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[0];
			} else {
				COMMON.Common.Shared.m_isPopupAni = true;
				StartCoroutine("SuccessLoop");
			}
		} else {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[1];
			COMMON.Common.Shared.m_isPopupAni = true;
			StartCoroutine("FailLoop");
		}
	}

	public void Press_PuzzleButton_3() {
		if (m_BulbList[2].gameObject.activeSelf) {
			m_BulbList[2].sprite2D = m_BulbSpriteList[1];
		}
	}

	public void Release_PuzzleButton_3() {
		if (m_BulbList[2].gameObject.activeSelf) {
			m_BulbList[2].sprite2D = m_BulbSpriteList[0];
		}
	}

	/// <summary>
	/// Same as Click_PuzzleButton_1, but expects bulb 2.
	/// </summary>
	public void Click_PuzzleButton_3() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);

		if (!m_IsPuzzleStart || COMMON.Common.Shared.m_isPopupAni) {
			return;
		}

		if (m_BulbPuzzleIndex[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]] == 2) {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[2];
			m_PuzzleSiccessIndex++;

			if (m_PuzzleSiccessIndex <= 5) {
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].gameObject.SetActive(true);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[0];
			} else {
				COMMON.Common.Shared.m_isPopupAni = true;
				StartCoroutine("SuccessLoop");
			}
		} else {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[1];
			COMMON.Common.Shared.m_isPopupAni = true;
			StartCoroutine("FailLoop");
		}
	}

	public void Press_PuzzleButton_4() {
		if (m_BulbList[3].gameObject.activeSelf) {
			m_BulbList[3].sprite2D = m_BulbSpriteList[1];
		}
	}

	public void Release_PuzzleButton_4() {
		if (m_BulbList[3].gameObject.activeSelf) {
			m_BulbList[3].sprite2D = m_BulbSpriteList[0];
		}
	}

	/// <summary>
	/// Same as Click_PuzzleButton_1, but expects bulb 3.
	/// </summary>
	public void Click_PuzzleButton_4() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_TV_Off);

		if (!m_IsPuzzleStart || COMMON.Common.Shared.m_isPopupAni) {
			return;
		}

		if (m_BulbPuzzleIndex[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]] == 3) {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[2];
			m_PuzzleSiccessIndex++;

			if (m_PuzzleSiccessIndex <= 5) {
				SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerKey);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].gameObject.SetActive(true);
				m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[0];
			} else {
				COMMON.Common.Shared.m_isPopupAni = true;
				StartCoroutine("SuccessLoop");
			}
		} else {
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].sprite2D = m_LightSpriteList[1];
			COMMON.Common.Shared.m_isPopupAni = true;
			StartCoroutine("FailLoop");
		}
	}

	private IEnumerator FailLoop() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Use_Pliers);
		while (m_SuccessTimer <= m_SuccessTime) {
			yield return null;
			// Only the failed prompt fades: the curve is sampled at elapsed/1.5 (0.75 s samples
			// 0.5), and its value blends opaque white into transparent.
			m_LightList[m_BulbPuzzleSuccessIndex[m_PuzzleSiccessIndex]].color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_SuccessTimer / m_SuccessTime));
			m_SuccessTimer += Time.deltaTime;
		}

		COMMON.Common.Shared.m_isPopupAni = false;

		// The round is reset only through the DamageEnd callback; when DamageController.IsDamage
		// is already true, no reset happens here.
		if (!DamageController.IsDamage) {
			SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_UseKey);
			m_Spine_Posion.gameObject.SetActive(true);
			// Assigning "<None>" first makes the "ani_2" assignment always a change of name.
			m_Spine_Posion.AnimationName = "<None>";
			m_Spine_Posion.AnimationName = "ani_2";
			DamageController.GetInstance().Show_DamageType_1(2, DamageEnd);
		}
	}

	/// <summary>
	/// Restores the state before the on-button press. The puzzle colliders stay enabled, but clicks
	/// return early because m_IsPuzzleStart is false.
	/// </summary>
	private void DamageEnd() {
		m_PuzzleSiccessIndex = 0;
		for (int i = 0; i < m_LightList.Count; i++) {
			m_LightList[i].color = Color.white;
			m_LightList[i].gameObject.SetActive(false);
		}
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerLock);
		m_On_Button.GetComponent<Collider2D>().enabled = true;
		m_On_Button.sprite2D = m_On_ButtonSpriteList[1];
		m_IsPuzzleStart = false;
		m_Spine_Posion.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fades all lights together. m_IsPuzzleStart stays true, and from then on the disabled puzzle
	/// colliders are what block input.
	/// </summary>
	private IEnumerator SuccessLoop() {
		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Bathroom_DrawerOpen);
		while (m_SuccessTimer <= m_SuccessTime) {
			yield return null;
			for (int i = 0; i < m_LightList.Count; i++) {
				m_LightList[i].color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), m_AnimationCurve.Evaluate(m_SuccessTimer / m_SuccessTime));
			}
			m_SuccessTimer += Time.deltaTime;
		}

		Set_Off_PuzzleButton();

		SoundManager.GetInstance().Play_Stage_SE(COMMON.eSE_InGame.eSE_S1_Water_WateringPot);
		m_Successs_Drawer.SetActive(true);
		COMMON.Common.Shared.m_isPopupAni = false;
	}
}
