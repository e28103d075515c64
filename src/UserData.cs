/*
 * Each setter writes the new value to DataManager under its key and then runs that value's handler
 * chain. LoadData fills the backing fields directly, so loading neither re-saves nor notifies.
 * Until LoadData runs, the getters give the field defaults: 0 coins, 100 stamina, 5 hp, English.
 * Handlers pile up through += and are dropped only by ClearHandler.
 */
using System.Collections.Generic;
using COMMON;

/// <summary>
/// 업적 보상 수령 여부
/// </summary>
public struct QuestData
{
    public bool m_IsGetReward;
}

/// <summary>
/// 유저 데이터: 코인, 스태미나, 체력, 언어, 업적 보상. 값이 바뀌면 저장하고 등록된 핸들러를 부른다.
/// </summary>
public static class UserData
{
    /// <summary>
    /// Quests are numbered 1 to 14 in the saved keys but sit at indices 0 to 13 in QuestDataList.
    /// </summary>
    const int m_QuestCount = 14;

    static int m_Coin;
    static int m_Stamina = 100;
    static int m_Hp = 5;
    static Language m_Language = Language.English;

    static vv_Handler m_CoinHandler;
    static vv_Handler m_StaminaHandler;
    static vv_Handler m_HpHandler;

    public static List<QuestData> QuestDataList = new List<QuestData>();

    public static int coin
    {
        get { return m_Coin; }
        set
        {
            m_Coin = value;
            DataManager.Shard.Save_Data("Coin", m_Coin.ToString());
            if (m_CoinHandler != null) m_CoinHandler();
        }
    }

    public static int stamina
    {
        get { return m_Stamina; }
        set
        {
            m_Stamina = value;
            DataManager.Shard.Save_Data("Stamina", m_Stamina.ToString());
            if (m_StaminaHandler != null) m_StaminaHandler();
        }
    }

    public static int hp
    {
        get { return m_Hp; }
        set
        {
            m_Hp = value;
            DataManager.Shard.Save_Data("Hp", m_Hp.ToString());
            if (m_HpHandler != null) m_HpHandler();
        }
    }

    public static Language language
    {
        get { return m_Language; }
        // No handler is run for language. XmlManager reads it on each text lookup, so a change
        // shows up only where text is loaded again.
        set
        {
            m_Language = value;
            DataManager.Shard.Save_Data("Language", m_Language.ToString());
        }
    }

    // 저장된 유저 데이터 로드 (첫 실행이면 기본값)
    public static void LoadData()
    {
        DataManager _dataManager = DataManager.Shard;

        string _coin = _dataManager.Load_Data("Coin");
        // A missing key gives the default; a saved value that is not an integer makes int.Parse
        // throw.
        m_Coin = _coin == null ? 0 : int.Parse(_coin);
        string _stamina = _dataManager.Load_Data("Stamina");
        m_Stamina = _stamina == null ? 100 : int.Parse(_stamina);
        string _hp = _dataManager.Load_Data("Hp");
        m_Hp = _hp == null ? 5 : int.Parse(_hp);
        string _language = _dataManager.Load_Data("Language");
        m_Language = _language == null ? Language.English : (Language)System.Enum.Parse(typeof(Language), _language);

        // "0" means no recharge is running; Menu_Stamina.Set_Use_Stamina starts a two-minute timer
        // only while it reads "0".
        if (_dataManager.Load_Data("Stamina_Time") == null)
        {
            _dataManager.Save_Data("Stamina_Time", "0");
        }

        // Cleared first so that calling LoadData again does not append a second set of 14 entries.
        QuestDataList.Clear();
        for (int i = 1; i <= m_QuestCount; i++)
        {
            // On first run this seeds each quest's current clear count as "0"; the count itself is
            // not read here.
            if (_dataManager.Load_Data("Achivement_" + i + "_ClearCount_Cur") == null)
            {
                _dataManager.Save_Data("Achivement_" + i + "_ClearCount_Cur", "0");
            }

            QuestData _questData = new QuestData();
            string _isGetReward = _dataManager.Load_Data("Achivement_" + i + "_IsGetReward");
            // A missing key counts as not rewarded, because && skips bool.Parse when the string is
            // null.
            _questData.m_IsGetReward = _isGetReward != null && bool.Parse(_isGetReward);
            QuestDataList.Add(_questData);
        }
    }

    // 값이 바뀔 때 부를 핸들러 등록 (_isCall 이면 바로 한번 부른다)
    public static void RegisterCoinCountHandler(vv_Handler _handler, bool _isCall)
    {
        // += does not check for duplicates, so a handler registered twice runs twice on every
        // change.
        m_CoinHandler += _handler;
        if (_isCall) _handler();
    }

    public static void RegisterStaminaCountHandler(vv_Handler _handler, bool _isCall)
    {
        m_StaminaHandler += _handler;
        // With _isCall set, only the handler just added runs now, not the ones registered earlier.
        if (_isCall) _handler();
    }

    public static void RegisterHpCountHandler(vv_Handler _handler, bool _isCall)
    {
        m_HpHandler += _handler;
        if (_isCall) _handler();
    }

    // 씬 시작 시 이전 씬의 핸들러 제거
    public static void ClearHandler()
    {
        m_CoinHandler = null;
        m_StaminaHandler = null;
        m_HpHandler = null;
    }
}
