/*
 * Runs the game-over screen. Enabling the object plays the game-over sounds, blocks touch and
 * fades in a black backdrop, then shows the game-over Spine animation and the continue button. A
 * continue is paid for either with 10 stamina or with a rewarded video. Both paths end in the same
 * Invoke chain, Continue_EndAni then Continue_EndAniEnd, which refills life through
 * InGame_HpController and disables this object again. The shared COMMON.Common.Shared.m_isPopupAni
 * flag stays set while a continue animation runs, so repeated clicks are ignored until the chain
 * ends.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class InGame_GameOver : MonoBehaviour {

	/// <summary>
	/// Filled lazily by GetInstance; this class has no Awake that assigns it.
	/// </summary>
	static InGame_GameOver instance = null;

	[SerializeField]
	private GameObject m_GameOverObj; 

	[SerializeField]
	private SkeletonAnimation m_Spine_GameOver;

	[SerializeField]
	private UI2DSprite m_BlackBG;

	[SerializeField]
	private GameObject m_ContinueButton;

	[SerializeField]
	private SkeletonAnimation m_Spine_Continue;

	[SerializeField]
	private Menu_Stamina m_Menu_Stamina;

	[SerializeField]
	private Shop_Controller m_Shop_Controller;

	[SerializeField]
	private	SkeletonAnimation m_Spine_StaminaIcon;

	[SerializeField]
	private	GameObject m_FreeContinue_On;

	[SerializeField]
	private	GameObject m_FreeContinue_Off;

	/// <summary>
	/// Backdrop alpha, raised each frame by BlackBGLoop and reset to 0 on every enable so the fade
	/// starts over.
	/// </summary>
	private float m_ColorAlpha;

	void OnEnable() {

		SoundManager.GetInstance().Play_GameOver_BGM();
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GameOver_e23);
		m_GameOverObj.SetActive(true);
		TouchController.GetInstance().IsNoTouch = true;
		m_ColorAlpha = 0;
		// Shown only by BlackBGLoop once the fade reaches its target, so the player cannot
		// continue mid-fade.
		m_ContinueButton.SetActive(false);
		StartCoroutine("BlackBGLoop");

		//********광고 부분 입니다 ***********//
		if(AdsManager.GetInstance().IsLoadedRewardVideo()){
			m_FreeContinue_On.SetActive(true);
			m_FreeContinue_Off.SetActive(false);
		}
		else{
			m_FreeContinue_On.SetActive(false);
			m_FreeContinue_Off.SetActive(true);
			// With no video ready, the free-continue button shows its off state and a new load is
			// requested.
			AdsManager.GetInstance().RequestRewardVideo();
		}
		//********광고 부분 입니다 ***********//

	}

	void OnDisable() {

		
		SoundManager.GetInstance().Play_InGame_BGM();

		if (TouchController.GetInstance() != null) {
			TouchController.GetInstance().IsNoTouch = false;
		}

		// Rewinds the game-over Spine track to gameover_3 as the screen closes.
		m_Spine_GameOver.state.SetAnimation (0, "gameover_3", false);

	}

	public static InGame_GameOver GetInstance() {
		
		if( !instance )
		{
			// FindObjectOfType skips inactive objects, so this lookup returns null and logs while
			// the game-over object is disabled.
			instance = FindObjectOfType(typeof (InGame_GameOver)) as InGame_GameOver;
			if (!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}
	
	IEnumerator BlackBGLoop() {
		
		while (true) {
			
			yield return null;

			m_BlackBG.color = new Color (0, 0, 0, m_ColorAlpha);

			// The target is 220 / 255, about 0.863, and the rate is the same per second, so the
			// fade takes about one second. The colour is applied before the increment, so it lags
			// one frame.
			m_ColorAlpha += (1.0f / 255.0f * 220.0f) * Time.deltaTime;

			// Past the target: plays gameover_1, waits 0.6 s, shows the continue button, waits 0.4
			// s, plays gameover_2 and ends the coroutine.
			if (m_ColorAlpha > (1.0f / 255.0f * 220.0f) ) {
				
				m_Spine_GameOver.gameObject.SetActive(true);
				m_Spine_GameOver.state.SetAnimation(0, "gameover_1", false);
				yield return new WaitForSeconds(0.6f);

				m_ContinueButton.SetActive(true);
				yield return new WaitForSeconds(0.4f);

				m_Spine_GameOver.state.SetAnimation(0, "gameover_2", false);
				
				break;
				
			}

		}


	}

	// OnClick Continue Button.... - start
	public void Set_Continue () {

		if (COMMON.Common.Shared.m_isPopupAni)
			return;
		
		// A continue costs 10 stamina; with less, the shop opens on its stamina tab instead.
		if (UserData.stamina >= 10) 
		{
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_UseStamina_s229);
			m_Spine_StaminaIcon.gameObject.SetActive(true);
			m_Spine_StaminaIcon.state.SetAnimation(0, "stamina_1", false);
			m_Menu_Stamina.Set_Use_Stamina(10);
			
			// The flag stays set through ContinueStaminaAniEnd, Continue_EndAni and
			// Continue_EndAniEnd, about 1 + 1.2 + 1.9 = 4.1 seconds.
			COMMON.Common.Shared.m_isPopupAni = true;

			Invoke("ContinueStaminaAniEnd", 1);

		}
		else
		{
			m_Shop_Controller.Show_Popup();
			m_Shop_Controller.Set_StmainaTap();
		}

	}

	void ContinueStaminaAniEnd() {

		m_Spine_StaminaIcon.gameObject.SetActive(false);
		m_Spine_Continue.gameObject.SetActive(true);
		m_Spine_Continue.state.SetAnimation(0, "continue_1", false);
		Invoke ("Continue_EndAni", 1.2f);
	}

	public void Set_VideoContinue () {

		if (COMMON.Common.Shared.m_isPopupAni)
			return;

		if(AdsManager.GetInstance().IsLoadedRewardVideo()){
			// Nothing in this class calls Complete_VideoContinue; the reward path continues there.
			AdsManager.GetInstance().ShowRewardAd(false, true);
		}
		else{
			m_FreeContinue_On.SetActive(false);
			m_FreeContinue_Off.SetActive(true);
			AdsManager.GetInstance().RequestRewardVideo();
		}
	}

	/// <summary>
	/// Reward path: sets the flag, then after 1 s joins the stamina path at the continue_1
	/// animation.
	/// </summary>
	public void Complete_VideoContinue () {
		COMMON.Common.Shared.m_isPopupAni = true; //광고보기까지 잘 볼 경우 연속클릭 방지
		Invoke ("Get_FreeContinue", 1);
	}

	void Get_FreeContinue () {
		m_Spine_Continue.gameObject.SetActive(true);
		m_Spine_Continue.state.SetAnimation(0, "continue_1", false);
		Invoke ("Continue_EndAni", 1.2f);
	}

	void Continue_EndAni () {
		// Life refills while continue_2 still plays; the game-over panel hides at the same moment.
		InGame_HpController.GetInstance().Life_Reset();
		m_Spine_Continue.state.SetAnimation(0, "continue_2", false);
		m_GameOverObj.SetActive(false);
		Invoke ("Continue_EndAniEnd", 1.9f);
	}

	void Continue_EndAniEnd () {
		m_Spine_Continue.gameObject.SetActive(false);
		// Disabling this object runs OnDisable, which restores the in-game BGM, unblocks touch and
		// rewinds the game-over animation.
		gameObject.SetActive(false);

		// Change Background is Location...
		switch (InGameManager.CurStage) {

		// In stage 7, room 4, DoughObj is told to turn its gas on again after the continue.
		case 7:
			if (ChangeRoom.Shared.Get_RoomNum() == 4) {
				GameObject.Find("DoughObj").SendMessage("Set_GasOn");
			}
			break;
		}
		// Cleared last, so no new continue or popup can start before the whole chain has finished.
		COMMON.Common.Shared.m_isPopupAni = false;
	}
	// OnClick Continue Button.... - end



}
