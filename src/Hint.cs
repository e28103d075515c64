/*
 * Drives one row of the hint list. Set_Hint loads the row's cover, number, localized text and
 * price from the hint XML data. It also checks whether the hint was bought, using a saved
 * Stage_<stage>_Hint_<n>_Buy key. Buy opens the ask popup with Buy_Success as its callback, or
 * calls Buy_Success at once if the hint is already bought. Buy_Success saves the key, hides the
 * price and free labels, disables the button and fades the cover out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Hint : MonoBehaviour {
	
	[SerializeField]
	List<Sprite> m_Hint_CoverSpriteList = new List<Sprite>();
	[SerializeField]
	UI2DSprite m_Hint_Cover = null;
	[SerializeField]
	UILabel m_Hint_Text = null;
	[SerializeField]
	UILabel m_Hint_Num = null;
	[SerializeField]
	GameObject m_Hint_ClearMark = null;
	[SerializeField]
	GameObject m_Hint_Free = null;
	[SerializeField]
	UILabel m_Hint_Price = null;
	
	int m_CurStage = 1;
	int m_Num = 1;
	bool m_IsSecret;
	bool m_IsClear;
	bool m_IsBuy;
	int m_Price = 40;

	public void Set_Hint (int _curStage, int _Num) {
		m_CurStage = _curStage;
		m_Num = _Num;
		// XML rows are zero-based while m_Num starts at 1, so hint 1 reads row 0.
		string _IsSecret = XmlManager.instance.Load_HintData_ByIndex(m_CurStage, (m_Num-1), "IsSecret");
		if(_IsSecret.Equals("True")) {
			m_IsSecret = true;
		}

		if(m_IsSecret) {
			m_Hint_Cover.sprite2D = m_Hint_CoverSpriteList[1];
		}
		else {
			m_Hint_Cover.sprite2D = m_Hint_CoverSpriteList[0];
		}
		m_Hint_Num.text = m_Num.ToString();
		m_Hint_Text.text = XmlManager.instance.Load_HintData_ByIndex(m_CurStage, (m_Num-1), UserData.language.ToString());

		StringBuilder _sb = new StringBuilder();
		_sb.Append("Stage_");
		_sb.Append(m_CurStage.ToString());
		_sb.Append("_Hint_");
		_sb.Append(m_Num.ToString());
		_sb.Append("_Buy");

		string _key = DataManager.Shard.Load_Data(_sb.ToString());
		// Any saved value counts as bought; only a missing key (null) means not bought.
		if(_key == null) {
			m_IsBuy = false;
		}
		else {
			m_IsBuy = true;
		}
		if(m_IsBuy) {
			m_Hint_Free.SetActive(true);
			m_Hint_Price.gameObject.SetActive(false);
		}
		else {
			m_Hint_Free.SetActive(false);
			m_Hint_Price.gameObject.SetActive(true);
			// Secret hints cost 80 coins and normal ones 40.
			if(m_IsSecret) {
				m_Price = 80;
			}
			else {
				m_Price = 40;
			}
			m_Hint_Price.text = m_Price.ToString();
		}
	}

	void OnEnable()
	{
		// Reloads the text on every enable, so a language change shows when the list is reopened.
		m_Hint_Text.text = XmlManager.instance.Load_HintData_ByIndex(m_CurStage, (m_Num-1), UserData.language.ToString());
	}

	public void Clear() {
		m_IsClear = true;
		m_Hint_ClearMark.SetActive(true);
	}

	public void Buy() {
		if(!m_IsBuy) {
			Hint_Controller.GetInstance().Show_HintAskPopup(m_Num - 1, m_Price, m_Hint_ClearMark.activeSelf, Buy_Success);
		}
		else {
			SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
			Buy_Success();
		}
	}

	public void Buy_Success() {

		StringBuilder _sb = new StringBuilder();
		_sb.Append("Stage_");
		_sb.Append(m_CurStage.ToString());
		_sb.Append("_Hint_");
		_sb.Append(m_Num.ToString());
		_sb.Append("_Buy");

		DataManager.Shard.Save_Data(_sb.ToString(), bool.TrueString);

		m_Hint_Free.SetActive(false);
		m_Hint_Price.gameObject.SetActive(false);
		GetComponent<UIButton>().enabled = false;
		StartCoroutine("BuyLoop");
	}

	IEnumerator BuyLoop()
	{
		float _time = 0f;
		// Alpha drops from 1 to 0 over about 1/1.5 ≈ 0.67 s. The loop ends once Lerp reaches t = 1
		// and alpha hits 0.
		while(m_Hint_Cover.color.a > 0) {
			yield return null;
			m_Hint_Cover.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), _time);
			_time += 1.5f * Time.deltaTime;
		}
	}
}
