/*
 * Shared game definitions: enums naming shop items, ask-popups, scenes, languages, scene types and
 * text keys, plus a per-stage data struct. None of these types holds behaviour. Their integer
 * values follow declaration order, except in eShopCoin, which fixes them explicitly.
 */
using UnityEngine;

namespace COMMON {
/// <summary>
/// ショップ商品
/// </summary>
public enum eShopCoin
{
	/// <summary>
	/// Values are explicit 0 to 12, and the stamina and HP entries share this numbering, so
	/// eShopStamina_1 here is 7 while the separate eShopStamina enum gives its first member 0.
	/// </summary>
	eShopCoin_1 = 0,
	eShopCoin_2 = 1,
	eShopCoin_3 = 2,
	eShopCoin_4 = 3,
	eShopCoin_5 = 4,
	eShopCoin_6 = 5,
	eShopCoin_Free = 6,
	eShopStamina_1 = 7,
	eShopStamina_2 = 8,
	eShopStamina_3 = 9,
	eShopStamina_4 = 10,
	eShopStamina_5 = 11,
	eShopHp = 12,
}

/// <summary>
/// 상점 스태미나 상품
/// </summary>
public enum eShopStamina
{
	eShopStamina_1,
	eShopStamina_2,
	eShopStamina_3,
	eShopStamina_4,
	eShopStamina_5,
}

/// <summary>
/// 물어보는 팝업 종류
/// </summary>
public enum eAskPopupType
{
	eAsk_Hint,
	eAsk_GodHand,
	eCoin_Shortage,
	eStamina_Shortage,
	eStamina_Coinable,
}

/// <summary>
/// 씬 이름 (LoadScene 에 넘기는 이름)
/// </summary>
public enum eSceneName
{
	Scene_Logo,
	Scene_Title,
	Scene_InGame,
}

/// <summary>
/// 언어 (설정 팝업 순서)
/// </summary>
public enum Language
{
	Korea,
	English,
	EnglishUK,
	Chinese_Simplified,
	Chinese_Traditional,
	Japanese,
	Russian,
	French,
	German,
	Italian,
}

/// <summary>
/// シーン種類
/// </summary>
public enum eSceneType
{
	eTitle,	
	eChapter,	
	eMainMenu,
	eInGame
}

/// <summary>
/// テキストデータ
/// </summary>
public enum eTextData
{
	/// <summary>
	/// Numbered implicitly from 0 in declaration order, so adding a key anywhere but the end
	/// changes the number of every later key.
	/// </summary>
	eHintAskPopupTitle,
	eHintAskPopupText,
	eClearHintAskPopupText,
	eAskPopupCoinFailTitle,
	eAskPopupCoinFailText,
	eGodHandAskPopupTitle,
	eGodHandAskPopupText,
	eShop_Title,
	eShop_Hp_Title,
	eShop_Hp_Text,
	eShop_Hp_Button_Text,
	eSetting_Title,
	eSetting_BGM,
	eSetting_SE,
	eSetting_LanguageTitle,
	eSetting_Facebook,
	eSetting_Privacy,
	eSetting_CantactUs,
	eButton_StageStart,
	eAskPopupStaminaFailTitle,
	eAskPopupStaminaFailText,
	ePause_Title,
	ePause_MainMenu,
	eAskPopupMainMenuTitle,
	eAskPopupMainMenuText,
	eShop_StaminaBuyTitle,
	eShop_StaminaBuyText,
	eShop_HpBuyTitle,
	eShop_HpBuyText,
	eExit_Text,
}

/// <summary>
/// テキストボタンデータ
/// </summary>
public enum eTextButtonData
{
	eYesNoAskPopup,
}


/*****************************************************/

/// <summary>
/// 章シーン配置拡張情報
/// </summary>
public struct st_StageData
{
	/// <summary>
	/// As a struct, each copy taken from an array or list is a separate value, and new
	/// st_StageData() starts with every flag false and m_Stamina at 0.
	/// </summary>
	public bool m_IsOpen;
	public bool m_IsClear;
	public bool m_IsSecret;
	public bool m_IsGetSecret;
	public bool m_IsBox;
	public int m_Stamina;
}
}
