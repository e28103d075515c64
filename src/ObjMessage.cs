/// <summary>
/// 오브젝트 메시지 (ObjDataBase)
/// </summary>
public class ObjMessage
{
    public bool b_isCanFind { get; set; }
    public string data { get; set; }
}
