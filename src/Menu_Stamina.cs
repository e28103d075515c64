using UnityEngine;
using COMMON;

public class Menu_Stamina : MonoBehaviour
{
    [SerializeField]
    private UILabel m_Text_Count;

    private void Start()
    {
        // Refreshes the label when stamina changes, then once now for the current value.
        UserData.RegisterStaminaCountHandler(Set_Stamina, false);
        Set_Stamina();
    }

    public void Set_Stamina()
    {
        m_Text_Count.text = UserData.stamina.ToString();
    }

    // 스태미나 사용: 가득 차지 않았는데 충전 시간이 없으면 충전 시작 (Shop_Popup 과 같은 2분)
    public void Set_Use_Stamina(int _count)
    {
        UserData.stamina -= _count;

        if (UserData.stamina < 100 && "0".Equals(DataManager.Shard.Load_Data("Stamina_Time")))
        {
            DataManager.Shard.Save_Data("Stamina_Time", System.DateTime.Now.AddMinutes(2).Ticks.ToString());
        }
    }
}
