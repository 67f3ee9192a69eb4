/// <summary>
/// 部のマネージャー（監督の補佐役）
/// </summary>
public class SupportManager : Person
{
    public string Image { get; set; }
}
