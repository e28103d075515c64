/*
 * Holds per-stage item data for the in-game scene: sprite lookups for inventory and close-up
 * images keyed by sprite name, and the combine and dismantle recipes read from XML for the current
 * stage. Start caches the data, XML and inventory singletons and loads the recipes for
 * InGameManager.CurStage. It then builds the name-to-index map and puts back into the inventory
 * any secret items the save data records for the selected chapter. The lookups work only after
 * Start has run.
 */
#region
using System.Collections.Generic;
using System.Text;
using UnityEngine;
#endregion

public class InGame_DataList : MonoBehaviour
{
    #region 싱글톤
    private static InGame_DataList instance = null;
    #endregion

    DataManager m_DataManager;

    Inventory m_Inventory;

    XmlManager m_XmlManager;

    [SerializeField]
    List<Sprite> m_InvenItemList = new List<Sprite>();

    [SerializeField]
    List<Sprite> m_ObservItemList = new List<Sprite>();

    /// <summary>
    /// Maps each inventory sprite's name to its position in m_InvenItemList; the same position is
    /// used in m_ObservItemList, so the two serialized lists must stay in the same order.
    /// </summary>
    Dictionary<string, int> m_ItemIndexList = new Dictionary<string, int>();
    List<ItemData.CombineData> combineData_list = new List<ItemData.CombineData>();
    Dictionary<string, ItemData.DismantleData> dismantleData_dic = new Dictionary<string, ItemData.DismantleData>();

    #region 인게임데이터 리스트 싱글톤
    void OnDestroy()
    {
        instance = null;
    }
    #endregion
    #region 인게임 데이터리스트 반환
    public static InGame_DataList GetInstance()
    {
        if (!instance)
        {
            instance = FindObjectOfType(typeof(InGame_DataList)) as InGame_DataList;

            if (!instance)
                Debug.LogError("Singleton Error");
        }
        return instance;
    }
    #endregion

    void Start()
    {
        //데이터 리스트
        if (m_DataManager == null)
            m_DataManager = DataManager.Shard;

        //인벤토리
        if (m_Inventory == null)
            m_Inventory = Inventory.Shared;

        // LoadData reads through m_XmlManager, so it is resolved before that call.
        if (m_XmlManager == null)
            m_XmlManager = XmlManager.instance;
        LoadData();

        // Dictionary.Add throws on a repeated key, so two inventory sprites with the same name
        // stop Start at this loop.
        for (int i = 0; i < m_InvenItemList.Count; ++i)
        {
            m_ItemIndexList.Add(m_InvenItemList[i].name, i);
        }

        // For chapter 1 or 2, each secret-item record found in DataManager adds that item back
        // into the inventory with a fixed second argument from 0 to 3; other chapter values add
        // nothing.
        if (COMMON.Common.Shared.m_SelectChapter == 1)
        {
            if (m_DataManager.Load_Data("Chapter_1_Stage_1_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c1_hidden_card", 0);
            if (m_DataManager.Load_Data("Chapter_1_Stage_3_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c1_hidden_lever", 1);
            if (m_DataManager.Load_Data("Chapter_1_Stage_5_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c1_hidden_pandent", 2);
            if (m_DataManager.Load_Data("Chapter_1_Stage_9_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c1_hidden_key", 3);
        }
        else if (COMMON.Common.Shared.m_SelectChapter == 2)
        {
            if (m_DataManager.Load_Data("Chapter_2_Stage_1_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c2_hidden_key", 0);
            if (m_DataManager.Load_Data("Chapter_2_Stage_3_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c2_hidden_pendant", 1);
            if (m_DataManager.Load_Data("Chapter_2_Stage_6_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c2_hidden_battery", 2);
            if (m_DataManager.Load_Data("Chapter_2_Stage_9_GetSecretItem") != null)
                m_Inventory.Add_SecretItem("c2_hidden_hammer", 3);
        }
    }

    /// <summary>
    /// Throws KeyNotFoundException for a name that is not in m_InvenItemList.
    /// </summary>
    public Sprite Get_InvenItem(string _itemName)
    {
        return m_InvenItemList[m_ItemIndexList[_itemName]];
    }

    /// <summary>
    /// Uses the inventory list's index, so m_ObservItemList must have an entry at every index that
    /// name maps to.
    /// </summary>
    public Sprite Get_ObservItem(string _itemName)
    {
        return m_ObservItemList[m_ItemIndexList[_itemName]];
    }

    /// <summary>
    /// Returns the first recipe whose needItems text contains every given name as a substring, or
    /// an empty string. At least two names are required, so a single name never matches. Extra
    /// names in needItems are allowed: names a and b match a recipe listing a, b and c.
    /// </summary>
    public string GetCombineData_resultItem(params string[] itemNames)
    {
        for (int i = 0; i < combineData_list.Count; i++)
        {
            int cnt = 0;
            string temp = combineData_list[i].needItems;
            for (int j = 0; j < itemNames.Length; j++)
            {
                if (temp.Contains(itemNames[j]))
                    cnt++;
            }

            if (itemNames.Length >= 2 && cnt == itemNames.Length)
            {
                return combineData_list[i].name;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Dismantle recipes are keyed by the source item's name; GetDismantleData_resultItem returns
    /// an empty string for names this reports as missing.
    /// </summary>
    public bool IsExistDismantleData(string itemName)
    {
        return dismantleData_dic.ContainsKey(itemName);
    }

    public string GetDismantleData_resultItem(string itemName)
    {
        if (dismantleData_dic.ContainsKey(itemName))
        {
            return dismantleData_dic[itemName].data;
        }

        return string.Empty;
    }

    /// <summary>
    /// Rebuilds both recipe tables for the current stage. With CurStage 3 it reads
    /// Stage_3/CombineData and Stage_3/DismantleData, fetching Name and NeedItem for each combine
    /// entry and Name and ResultItem for each dismantle entry.
    /// </summary>
    public void LoadData()
    {
        combineData_list.Clear();
        dismantleData_dic.Clear();

        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("Stage_");
        strBuilder.Append(InGameManager.CurStage.ToString());
        strBuilder.Append("/CombineData");

        int cnt = m_XmlManager.GetItemDataCount(strBuilder.ToString());

        for (int i = 0; i < cnt; i++)
        {
            ItemData.CombineData data;
            data = new ItemData.CombineData();
            data.name = m_XmlManager.LoadItemDataByIndex(strBuilder.ToString(), i, "Name");
            data.needItems = m_XmlManager.LoadItemDataByIndex(strBuilder.ToString(), i, "NeedItem");
            combineData_list.Add(data);
        }

        // Empties the builder so the same instance can hold the dismantle path.
        strBuilder.Remove(0, strBuilder.Length);

        strBuilder.Append("Stage_");
        strBuilder.Append(InGameManager.CurStage.ToString());
        strBuilder.Append("/DismantleData");

        cnt = m_XmlManager.GetItemDataCount(strBuilder.ToString());

        for (int i = 0; i < cnt; i++)
        {
            ItemData.DismantleData data;
            data = new ItemData.DismantleData();
            data.data = m_XmlManager.LoadItemDataByIndex(strBuilder.ToString(), i, "ResultItem");
            // The entry's Name is the key; a duplicate name makes Dictionary.Add throw and stops
            // the load.
            dismantleData_dic.Add(m_XmlManager.LoadItemDataByIndex(strBuilder.ToString(), i, "Name"), data);
        }
    }
}
