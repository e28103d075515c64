/*
 * Shows one achievement row and lets the player claim its reward. Set_AchivementsBar reads the
 * title, text, target count, reward type and amount from XmlManager, and the saved progress from
 * DataManager. It then sets the labels and shows one of three states: reward already taken, reward
 * ready to claim, or in progress. Get_Reward marks the quest as rewarded in UserData and in saved
 * data, plays a Spine animation and adds coin or stamina. OnEnable calls the setup again so the
 * row shows fresh progress each time it becomes visible.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using COMMON;
using Spine.Unity;

public class AchivementsBar : MonoBehaviour
{
    [Header("-- Icon --")]
    [SerializeField]
    private Sprite m_Sprite_Icon;
    [SerializeField]
    private Sprite m_Sprite_Icon_Clear;
    [SerializeField]
    private UI2DSprite m_Icon;
    [Header("-- Text --")]
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_ClearCount;
    [SerializeField]
    private UILabel m_Text;
    [Header("-- Reward Icon --")]
    [SerializeField]
    private GameObject m_Sprite_Reward_Icon_Stamina;
    [SerializeField]
    private GameObject m_Sprite_Reward_Icon_Coin;
    [SerializeField]
    private UILabel m_RewardCount_Text;
    [Header("-- Reward Button --")]
    [SerializeField]
    private GameObject m_Reward_Button;
    [SerializeField]
    private UILabel m_Reward_Button_Text;
    [SerializeField]
    private UILabel m_Reward_Clear_Text;
    [SerializeField]
    private SkeletonAnimation m_SpineReward;

    /// <summary>
    /// Holds -1 until Set_AchivementsBar has run once, and is 1-based after that; OnEnable uses the
    /// -1 to skip reloading a row that was never set up.
    /// </summary>
    private int m_Index = -1;
    private int m_ClearCount_Max;
    private int m_ClearCount_Cur;
    private bool m_IsGetReward;
    private string m_RewardType;
    private int m_RewardCount;

    private StringBuilder m_Sb = new StringBuilder();

    private void OnEnable()
    {
        if (m_Index != -1)
        {
            Set_AchivementsBar(m_Index);
        }
    }
    public void Set_AchivementsBar(int _index)
    {
        m_Index = _index;
        m_Title.text = XmlManager.instance.LoadQuest_Text_Data(_index, "/Title");
        m_Text.text = XmlManager.instance.LoadQuest_Text_Data(_index, "/Text");
        // int.Parse throws if the XML value is missing or not a number.
        m_ClearCount_Max = int.Parse(XmlManager.instance.LoadQuest_Reward_Data(_index, "ClearCount"));
        m_Sb.Remove(0, m_Sb.Length);
        m_Sb.Append("Achivement_");
        m_Sb.Append(m_Index);
        m_Sb.Append("_ClearCount_Cur");
        // For index 3 the key is "Achivement_3_ClearCount_Cur". If nothing is saved,
        // m_ClearCount_Cur keeps its earlier value, which is 0 on first use.
        string _value = DataManager.Shard.Load_Data(m_Sb.ToString());
        if (_value != null)
            m_ClearCount_Cur = int.Parse(_value);

        // The quest list is 0-based while the index is 1-based, so index 3 reads entry 2.
        m_IsGetReward = UserData.QuestDataList[_index - 1].m_IsGetReward;
        m_Sb.Remove(0, m_Sb.Length);
        m_Sb.Append(m_ClearCount_Cur.ToString());
        m_Sb.Append("/");
        m_Sb.Append(m_ClearCount_Max.ToString());
        m_ClearCount.text = m_Sb.ToString();
        m_RewardType = XmlManager.instance.LoadQuest_Reward_Data(_index, "Type");

        // Both icons are hidden first. Only the types "Coin" and "Stamina" turn one on; any other
        // type leaves both hidden.
        m_Sprite_Reward_Icon_Coin.SetActive(false);
        m_Sprite_Reward_Icon_Stamina.SetActive(false);
        if (m_RewardType.Equals("Coin"))
        {
            m_Sprite_Reward_Icon_Coin.SetActive(true);
        }
        else if (m_RewardType.Equals("Stamina"))
        {
            m_Sprite_Reward_Icon_Stamina.SetActive(true);
        }
        
        m_RewardCount = int.Parse(XmlManager.instance.LoadQuest_Reward_Data(_index, "RewardCount"));
        m_RewardCount_Text.text = m_RewardCount.ToString();
        m_Reward_Button_Text.text = XmlManager.instance.LoadQuest_RewardText_Data("Achivement_RewardText");
        m_Reward_Clear_Text.text = XmlManager.instance.LoadQuest_RewardText_Data("Achivement_ClearText");


        // A claimed reward always shows the clear text. An unclaimed reward shows the button and
        // the clear icon only once progress reaches the target, for example 5/5 or 6/5. Below the
        // target, these objects keep whatever state they already had.
        if (m_IsGetReward)
        {
            m_Reward_Button.SetActive(false);
            m_Reward_Clear_Text.gameObject.SetActive(true);
        }
        else
        {
            if (m_ClearCount_Cur >= m_ClearCount_Max)
            {
                m_Reward_Button.SetActive(true);
                m_Reward_Clear_Text.gameObject.SetActive(false);
                m_Icon.sprite2D = m_Sprite_Icon_Clear;
            }
        }
    }
    /// <summary>
    /// Called from the reward button. It does not check progress itself, because Set_AchivementsBar
    /// only shows the button once the target is reached.
    /// </summary>
    public void Get_Reward()
    {
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_Button);
        SoundManager.GetInstance().Play_Common_SE(COMMON.eSE.eSE_GetCoin_e18);
        m_Reward_Button.SetActive(false);
        m_Reward_Clear_Text.gameObject.SetActive(true);

        m_IsGetReward = true;
        // The entry is read, changed and stored back at the same position, so the flag in the list
        // is updated.
        QuestData _questData = UserData.QuestDataList[m_Index - 1];
        _questData.m_IsGetReward = true;
        UserData.QuestDataList[m_Index - 1] = _questData;
        m_Sb.Remove(0, m_Sb.Length);
        m_Sb.Append("Achivement_");
        m_Sb.Append(m_Index);
        m_Sb.Append("_IsGetReward");
        // Saved under a key such as "Achivement_3_IsGetReward", so the claim persists across
        // sessions.
        DataManager.Shard.Save_Data(m_Sb.ToString(),bool.TrueString);
        m_SpineReward.gameObject.SetActive(true);
        // For a type other than Coin or Stamina, the claim is still saved but no animation plays
        // and nothing is added.
        if(m_RewardType.Equals("Coin"))
        {
            m_SpineReward.state.SetAnimation(0,"ani_1", false);
            UserData.coin += m_RewardCount;
        }
        else if(m_RewardType.Equals("Stamina"))
        {
            m_SpineReward.state.SetAnimation(0, "ani_2", false);
            UserData.stamina += m_RewardCount;
        }
    }
}
