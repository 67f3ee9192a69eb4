/// <summary>
/// 練習場所
/// </summary>
public class Place
{
    public string Name { get; set; }
    public int Cost { get; set; }
}
