/*
 * Fills and answers a coin purchase popup, used for hints and for a god-hand purchase. Each Show
 * method sets the title, the body text with the price in place of %d, the coin text, the button
 * labels and the current coins. It then opens the popup if it is hidden. Set_BuyHint has two
 * modes, chosen by which text panel is visible. With the price panel shown, it spends the coins
 * and calls the stored handler, or swaps to the not-enough-coins panel. With that panel shown, it
 * opens the shop and switches back.
 */
using UnityEngine;

public class HintAskPopupController : MonoBehaviour {
	
	int m_HintIndex;
	int m_HintPrice;
	[SerializeField]
	UI_Popup_Base m_UI_Popup_Base;
	[SerializeField]
	UILabel m_Title;
	[SerializeField]
	UILabel m_Text;
	[SerializeField]
	UILabel m_MyCoin;
	[SerializeField]
	UILabel m_CoinText;
	[SerializeField]
	UILabel m_Yes;
	[SerializeField]
	UILabel m_No;
	vv_Handler HandlerFuc;
	COMMON.eAskPopupType m_eAskPopupType;

	void Start()
	{
        // Registers Set_Coin with UserData's coin count handlers so the coin label follows coin
        // changes.
        UserData.RegisterCoinCountHandler(Set_Coin, false);
	}
	public void Set_Coin() {
		m_MyCoin.text = UserData.coin.ToString();
	}

	public void Show_HintAskPopup(int _hintIndex, int _hintPrice, bool _isClear, vv_Handler _handlerFunc) {
		m_eAskPopupType = COMMON.eAskPopupType.eAsk_Hint;
		m_Text.transform.parent.gameObject.SetActive(true);
		m_CoinText.transform.parent.gameObject.SetActive(false);
		m_HintIndex = _hintIndex;
		m_HintPrice = _hintPrice;
		HandlerFuc = _handlerFunc;

		string _s1 = XmlManager.instance.LoadAskPopupDataByIndex(0);
		string _s2 = null;
		// Uses body text 1 for a hint not yet cleared and text 2 for a cleared one.
		if(!_isClear) {
			_s2 = XmlManager.instance.LoadAskPopupDataByIndex(1);
		}
		else {
			_s2 = XmlManager.instance.LoadAskPopupDataByIndex(2);
		}
		string _s3 = _s2.Replace("%d", m_HintPrice.ToString());
		m_Title.text = _s1;
		m_Text.text = _s3;

		string _s4 = XmlManager.instance.LoadAskPopupDataByIndex(4);
		m_CoinText.text = _s4;

		m_MyCoin.text = UserData.coin.ToString();

		string _s5 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
		string _s6 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);
		m_Yes.text = _s5;
		m_No.text = _s6;
		if(!m_UI_Popup_Base.gameObject.activeSelf) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
			m_UI_Popup_Base.Show_Popup();
		}
	}

	public void Show_GodHandAskPopup(vv_Handler _handlerFunc) {
		// Does nothing while a popup animation, such as damage, is playing.
		if(COMMON.Common.Shared.m_isPopupAni) {
			return;
		}
		m_eAskPopupType = COMMON.eAskPopupType.eAsk_GodHand;
		m_Text.transform.parent.gameObject.SetActive(true);
		m_CoinText.transform.parent.gameObject.SetActive(false);
		HandlerFuc = _handlerFunc;
		// The god hand costs 100 coins, stored in the same price field that Set_BuyHint checks.
		m_HintPrice = 100;

		string _s1 = XmlManager.instance.LoadAskPopupDataByIndex(5);
		string _s2 = XmlManager.instance.LoadAskPopupDataByIndex(6);
		
		string _s3 = _s2.Replace("%d", m_HintPrice.ToString());
		m_Title.text = _s1;
		m_Text.text = _s3;

		string _s4 = XmlManager.instance.LoadAskPopupDataByIndex(4);
		m_CoinText.text = _s4;

		m_MyCoin.text = UserData.coin.ToString();

		string _s5 = XmlManager.instance.LoadAskPopupData_FirstBtn_ByIndex(0);
		string _s6 = XmlManager.instance.LoadAskPopupData_SecondBtn_ByIndex(0);
		m_Yes.text = _s5;
		m_No.text = _s6;
		if(!m_UI_Popup_Base.gameObject.activeSelf) {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
			m_UI_Popup_Base.Show_Popup();
		}
	}

	public void Popup_Close() {
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
		AndroidButton_Manager.GetInstance().PopState();
	}

	public void Set_BuyHint() {
		SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
		if(m_Text.transform.parent.gameObject.activeSelf) {
			// Equal coins are enough: 100 coins buy a 100-coin item and leave 0.
			if(UserData.coin >= m_HintPrice) {
				UserData.coin -= m_HintPrice;
				COMMON.Common.Shared.Add_Achivement_11();
				AndroidButton_Manager.GetInstance().PopState();
				if(HandlerFuc != null) {
					HandlerFuc();
				}
			}
			else {
				string _s = XmlManager.instance.LoadAskPopupDataByIndex(3);
				m_Title.text = _s;
				// Hiding the price panel puts Set_BuyHint in shop mode for the next press.
				m_Text.transform.parent.gameObject.SetActive(false);
				m_CoinText.transform.parent.gameObject.SetActive(true);
			}
		}
		else {
			InGameManager.GetInstance().Show_ShopPopup();
			
			string _s = XmlManager.instance.LoadAskPopupDataByIndex(0);
			m_Title.text = _s;
			m_Text.transform.parent.gameObject.SetActive(true);
			m_CoinText.transform.parent.gameObject.SetActive(false);
		}
	}
}
