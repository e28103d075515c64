/*
 * Tracks remaining life and animates the life bar. Damage lowers the count and starts DamageLoop,
 * which drains the bar toward count / UserData.hp. At one life, DamageLoop switches the heart to a
 * warning animation with a colour pulse; at zero, it activates the game-over object. Life_Reset,
 * called by the game-over continue, restores the count to UserData.hp and refills the bar with
 * LifeResetLoop.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class InGame_HpController : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so GetInstance only searches the scene when called before Awake has run.
	/// </summary>
	static InGame_HpController instance = null;

	[SerializeField]
	private SkeletonAnimation m_SpineHeart;

	[SerializeField]
	private	UILabel	m_Life;

	[SerializeField]
	private	UI2DSprite	m_LifeBar;

	[SerializeField]
	private GameObject m_InGame_GameOver;

	/// <summary>
	/// Blend position for LifeColorLoop, swinging between 0 and 1.
	/// </summary>
	private float m_ColorTime;

	private int m_LifeCount = 5;

	/// <summary>
	/// Damage of the latest hit, used as the drain speed multiplier.
	/// </summary>
	private float m_Damage = 1.0f;

	public static InGame_HpController GetInstance() {

		if( !instance )
		{
			instance = FindObjectOfType(typeof (InGame_HpController)) as InGame_HpController;
			if (!instance)
			{
				Debug.LogError("Singleton Error");
			}
		}
		return instance;
	}
	
	void Awake() {
		instance = this;
	}

	void Start () {
		// UserData.hp is both the starting life and the full-bar denominator below.
		m_LifeCount = UserData.hp;
		m_SpineHeart.AnimationName = "ani_1_1";
		m_Life.text = m_LifeCount.ToString();
		m_LifeBar.fillAmount = 1;
	}

	public void Damage (int _damage = 1) {
		m_Damage = _damage;
		// Damage larger than the remaining life stops the count at zero, so the zero check
		// below still fires.
		m_LifeCount = Mathf.Max(0, m_LifeCount - _damage);

		m_Life.text = m_LifeCount.ToString();

		// Each hit starts its own DamageLoop, and overlapping loops each subtract every frame.
		StartCoroutine("DamageLoop");
	}

	IEnumerator DamageLoop () {

		while (true) {

			yield return null;

			// With UserData.hp 5, a 1-point hit drains 0.2 per second toward 0.8, taking about one
			// second. A 2-point hit drains 0.4 at 0.4 per second, also about one second.
			m_LifeBar.fillAmount -= ( ( 1.0f / (float)(UserData.hp) ) * Time.deltaTime * m_Damage );

			// LifeBar가 호원점에 도착했나?
			if (m_LifeBar.fillAmount <= ( ( 1.0f / (float)(UserData.hp) ) * (float)m_LifeCount ) ) {

				// 최종위치로 설정
				m_LifeBar.fillAmount = ( ( 1.0f / (float)(UserData.hp) ) * (float)m_LifeCount );
				
				// One life left: warning heart animation and a white-to-black pulse on the bar.
				if (m_LifeCount == 1) {

					m_SpineHeart.AnimationName = "ani_1_2";

					StartCoroutine ("LifeColorLoop");

				}
				else if(m_LifeCount == 0){

					// An optional popup is told to silence its sound; Life_Reset turns it back on.
					GameObject _popup = GameObject.Find("Room1_Popup_1");
					if(_popup != null){
						_popup.SendMessage("GameOver_SoundOff");
					}

					m_InGame_GameOver.SetActive(true);
					COMMON.Common.Shared.Add_Achivement_5();
					COMMON.Common.Shared.Add_Achivement_6();
				} else {

					// Two or more lives: any running pulse stops and the bar returns to white.
					StopCoroutine("LifeColorLoop");
					m_LifeBar.color = new Color(1, 1, 1, 1);

				}


				break;
			}
		}
	}

	IEnumerator LifeColorLoop () {

		bool _colorCheck = false;

		while (true) {

			yield return null;

			m_LifeBar.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(0, 0, 0, 1) , m_ColorTime);

			if (!_colorCheck)
			{
				// The blend rises from 0 to 1 over one second, then falls back, repeating until
				// stopped.
				m_ColorTime += 1f * Time.deltaTime;

				if(m_ColorTime >= 1.0f) {
					_colorCheck = true;
				}

			}
			else
			{
				m_ColorTime -= 1f * Time.deltaTime;
				if(m_ColorTime <= 0.0f) {
					_colorCheck = false;
				}
			}

		}


	}


	public void Life_Reset () {

		m_LifeCount = UserData.hp;
		m_Life.text = m_LifeCount.ToString();
		m_SpineHeart.AnimationName = "ani_1_1";
		// The refill runs at twice the drain speed: with UserData.hp 5 the bar rises 0.4 per
		// second, so an empty bar fills in about 2.5 seconds.
		StartCoroutine("LifeResetLoop");

		GameObject _popup = GameObject.Find("Room1_Popup_1");
		if(_popup != null){
			_popup.SendMessage("GameOver_SoundOn");
		}

	}

	IEnumerator LifeResetLoop () {
		
		while (true) {
			
			yield return null;
			
			m_LifeBar.fillAmount += ( ( 1.0f / (float)(UserData.hp) ) * (Time.deltaTime * 2 ) );
			
			// LifeBar가 호원점에 도착했나?
			if (m_LifeBar.fillAmount >= ( ( 1.0f / (float)(UserData.hp) ) * (float)m_LifeCount ) ) {
				
				// 최종위치로 설정
				m_LifeBar.fillAmount = ( ( 1.0f / (float)(UserData.hp) ) * (float)m_LifeCount );
				
				// The loop ends only once the count is at full life, which also stops any colour
				// pulse.
				if (m_LifeCount == UserData.hp) {
					StopCoroutine("LifeColorLoop");
					m_LifeBar.color = new Color(1, 1, 1, 1);
					break;
				}
			}
		}
	}

	public int Get_LifeCount () {
		return m_LifeCount;
	}

}
