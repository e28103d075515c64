/// <summary>
/// 스테이지 아이템 조합, 분해 데이터 (InGame_DataList)
/// </summary>
public class ItemData
{
    // 조합 결과 아이템 이름과 필요한 아이템들
    public class CombineData
    {
        public string name { get; set; }
        public string needItems { get; set; }
    }

    // 분해 결과 아이템들
    public class DismantleData
    {
        public string data { get; set; }
    }
}
