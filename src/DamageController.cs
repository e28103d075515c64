/*
 * Plays a damage effect. The type index picks a Spine animation and sound, the HP controller loses
 * lives and the camera shakes. Two seconds later the caller's handler runs and the effect is
 * hidden. The static IsDamage flag and the shared m_isPopupAni flag stay set for that span.
 * Callers such as S9_WallFire check them so damage does not stack.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class DamageController : MonoBehaviour {
	private static DamageController instance;
	
	public static DamageController GetInstance () {
		if ( !instance ) {
			instance = FindObjectOfType ( typeof ( DamageController ) ) as DamageController;
			if ( !instance ) {
				Debug.LogError ("Singleton Error");
			}
		}
		
		return instance;
		
	}
	
	[SerializeField]
	List<SkeletonAnimation> m_SpineDamageList = new List<SkeletonAnimation>();
	private static bool m_isDamage = false;
	public static bool IsDamage {
		get {
			return m_isDamage;
		}
		set {
			m_isDamage = value;
		}
	}
	
	void Awake () {
		instance = this;	
	}
	vv_Handler Handler;
	int m_Index;
	
	public void Show_DamageType_1(int _typeIndex, vv_Handler _handler)
	{
		Handler = _handler;
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Damage);
		m_isDamage = true;
		m_Index = _typeIndex;
		m_SpineDamageList[m_Index].gameObject.SetActive(true);
		// Setting "<None>" first makes the next assignment a real change, so a repeat of the same
		// type replays from the start.
		m_SpineDamageList[m_Index].AnimationName = "<None>";
		if(_typeIndex == 0) {
			m_SpineDamageList[m_Index].AnimationName = "damage_1";
		}
		else if(_typeIndex == 1) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Damage_Lightning_s112);
			m_SpineDamageList[m_Index].AnimationName = "damage_2";
		}
		else if(_typeIndex == 2) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Damage_Posion_s243);
			m_SpineDamageList[m_Index].AnimationName = "damage_3";
		}
		else if(_typeIndex == 3) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Damage_Gas_s82);
			m_SpineDamageList[m_Index].AnimationName = "animation";
		}
		else if(_typeIndex == 4) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Damage_Fire_s242);
			m_SpineDamageList[m_Index].AnimationName = "damage_4";
		}
		else if(_typeIndex == 5) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Damage_Fire_s242);
			m_SpineDamageList[m_Index].AnimationName = "damage_4";
		}
		COMMON.Common.Shared.m_isPopupAni = true;
		// Type 5 removes every remaining life, so 3 lives left gives Damage(3). All other types
		// remove one.
		if(_typeIndex == 5) {
			InGame_HpController.GetInstance().Damage(InGame_HpController.GetInstance().Get_LifeCount());
		}
		else {
			InGame_HpController.GetInstance().Damage(1);
		}
		InGame_CameraController.GetInstance().Set_DamageShake(false);
		// DamageEnd uses the Handler and m_Index stored by the latest call, so both must stay as
		// they are until it runs two seconds later.
		Invoke("DamageEnd", 2f);
	}
	void DamageEnd()
	{
		if(Handler != null) {
			Handler();
		}
		m_isDamage = false;
		COMMON.Common.Shared.m_isPopupAni = false;
		m_SpineDamageList[m_Index].gameObject.SetActive(false);
	}
}
