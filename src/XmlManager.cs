/*
 * All six XML files are read once, when the instance is first asked for, and only their root
 * elements are kept. Every lookup runs an XPath or child-name query on those roots at call time.
 * Each text entry holds one child element per language, named as the Language enum prints. Text
 * picks that child for the current UserData.language on every call, so a language change applies
 * to the next call without reloading. Indices are zero-based positions among nodes of the same
 * name.
 */
using System.Xml;
using UnityEngine;

/// <summary>
/// 텍스트 데이터 XML (Resources/XmlData) 로드: 팁, 팝업 문구, 힌트, 업적, 튜토리얼, 아이템 조합/분해.
/// 언어별 문구는 호출할 때의 UserData.language 로 고른다.
/// </summary>
public class XmlManager
{
    private static XmlManager _instance = null;

    public static XmlManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new XmlManager();
            }

            return _instance;
        }
    }

    private XmlElement m_TipData;
    private XmlElement m_AskPopupData;
    private XmlElement m_HintData;
    private XmlElement m_QuestData;
    private XmlElement m_TutorialData;
    private XmlElement m_ItemData;

    public XmlManager()
    {
        m_TipData = Load("XmlData/TipData");
        m_AskPopupData = Load("XmlData/AskPopupData");
        m_HintData = Load("XmlData/HintData");
        m_QuestData = Load("XmlData/QuestData");
        m_TutorialData = Load("XmlData/TutorialData");
        m_ItemData = Load("XmlData/ItemData");
    }

    private XmlElement Load(string _path)
    {
        // A missing resource makes Resources.Load give null, so the cast gives null and the next
        // line throws.
        TextAsset _textAsset = Resources.Load(_path) as TextAsset;
        XmlDocument _doc = new XmlDocument();
        _doc.LoadXml(_textAsset.text);
        return _doc.DocumentElement;
    }

    // 현재 언어 문구
    private string Text(XmlNode _node)
    {
        // If the node has no child named for the current language, the indexer gives null and
        // InnerText throws.
        return _node[UserData.language.ToString()].InnerText;
    }

    // 로딩 팁
    public int GetTipDataCount()
    {
        return m_TipData.SelectNodes("Tip").Count;
    }

    public string LoadTipDataByIndex(int _index)
    {
        // An index at or past GetTipDataCount makes XmlNodeList's indexer give null, which Text
        // then dereferences.
        return Text(m_TipData.SelectNodes("Tip")[_index]);
    }

    // 팝업 문구 (COMMON.eTextData 순서)
    public string LoadAskPopupDataByIndex(int _index)
    {
        return Text(m_AskPopupData.SelectNodes("Text")[_index]);
    }

    // 팝업 버튼 문구 (COMMON.eTextButtonData 순서)
    public string LoadAskPopupData_FirstBtn_ByIndex(int _index)
    {
        return Text(m_AskPopupData.SelectNodes("Button")[_index]["FirstBtn"]);
    }

    public string LoadAskPopupData_SecondBtn_ByIndex(int _index)
    {
        return Text(m_AskPopupData.SelectNodes("Button")[_index]["SecondBtn"]);
    }

    // 스테이지 힌트: _attr 은 "IsSecret" 또는 언어 이름
    public int Get_HintDataCount(int _stage)
    {
        // For _stage 9 this counts the Hint children of the Stage_9 element under the root.
        return m_HintData.SelectNodes("Stage_" + _stage + "/Hint").Count;
    }

    public string Load_HintData_ByIndex(int _stage, int _index, string _attr)
    {
        XmlNode _hint = m_HintData.SelectNodes("Stage_" + _stage + "/Hint")[_index];
        XmlAttribute _attribute = _hint.Attributes[_attr];
        // An attribute of that name wins. For example, "IsSecret" returns the attribute's text if
        // the Hint has one, while a language name with no such attribute falls through to the
        // child element's text.
        return _attribute != null ? _attribute.Value : _hint[_attr].InnerText;
    }

    // 업적: _path 는 "/Title", "/Text"
    public string LoadQuest_Text_Data(int _index, string _path)
    {
        // _index 3 with "/Title" selects Quest_3/Title, then its child for the current language.
        return Text(m_QuestData.SelectSingleNode("Quest_" + _index + _path));
    }

    // 업적 보상: "ClearCount", "Type", "RewardCount"
    public string LoadQuest_Reward_Data(int _index, string _attr)
    {
        return m_QuestData.SelectSingleNode("Quest_" + _index).Attributes[_attr].Value;
    }

    public string LoadQuest_RewardText_Data(string _name)
    {
        // _name names a direct child of the quest root and is matched by element name, not by
        // path.
        return Text(m_QuestData[_name]);
    }

    // 튜토리얼 페이지
    public int GetTutorialDataCount()
    {
        return m_TutorialData.SelectNodes("Page").Count;
    }

    public string LoadTutorialDataByIndex(int _index)
    {
        return Text(m_TutorialData.SelectNodes("Page")[_index]);
    }

    // 아이템 조합/분해: _path 는 "Stage_N/CombineData" 또는 "Stage_N/DismantleData"
    public int GetItemDataCount(string _path)
    {
        return m_ItemData.SelectNodes(_path + "/Item").Count;
    }

    public string LoadItemDataByIndex(string _path, int _index, string _attr)
    {
        // Returns the attribute's raw string; a missing attribute gives null from the indexer and
        // throws on Value.
        return m_ItemData.SelectNodes(_path + "/Item")[_index].Attributes[_attr].Value;
    }
}
