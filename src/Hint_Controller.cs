/*
 * Builds the hint list for the current stage at start, with one Hint per XML hint entry, and keeps
 * a coin label in sync. Hint rows send purchase requests to the ask popup through
 * Show_HintAskPopup. Set_HintClear marks a hint by its zero-based index.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

public class Hint_Controller : MonoBehaviour {
	private static Hint_Controller instance = null;
	
	public static Hint_Controller GetInstance()
	{
		if( !instance ) {
			instance = FindObjectOfType(typeof( Hint_Controller )) as Hint_Controller;
			if( !instance ) {
				Debug.LogError ("Singleton Error");
			}
		}

		return instance;
			
	}
	[SerializeField]
	GameObject m_HintObject = null;
	[SerializeField]
	Transform m_UICenter = null;
	List<Hint> m_HintList = new List<Hint>();
	[SerializeField]
	HintAskPopupController m_HintAskPopupController = null;
	[SerializeField]
	UILabel m_Coin = null;
	void Start()
	{
		int _StageIndex = InGameManager.CurStage;
		int _Count = XmlManager.instance.Get_HintDataCount(_StageIndex);
		for(int i=0; i<_Count; i++) {
			GameObject _go = Instantiate(m_HintObject, m_UICenter);
			Hint _hint = _go.GetComponent<Hint>();
			m_HintList.Add(_hint);
			_hint.Set_Hint(_StageIndex, i+1);
			// Rows stack downward 195.7 units apart: row 0 at y 169.7, row 1 at -26, row 2 at
			// -221.7.
			_go.transform.localPosition = new Vector3(18f, 169.7f - (195.7f * i), 0);
		}
		m_Coin.text = UserData.coin.ToString();
		UserData.RegisterCoinCountHandler(Set_Coin, false);
	}

	public void Set_Coin() {
		m_Coin.text = UserData.coin.ToString();
	}

	/// <summary>
	/// _index is zero-based and follows the creation order of m_HintList.
	/// </summary>
	public void Set_HintClear(int _index) {
		m_HintList[_index].Clear();
	}

	public void Popup_Close() {
		SoundManager.GetInstance().Play_Common_SE(eSE.eSE_Button);
		AndroidButton_Manager.GetInstance().PopState();
	}

	public void Show_HintAskPopup(int _hintIndex, int _price, bool _isClear, vv_Handler _handlerFunc) {
		m_HintAskPopupController.Show_HintAskPopup(_hintIndex, _price, _isClear, _handlerFunc);
	}
}
