/// <summary>
/// 捕手
/// </summary>
public class Catcher : Player
{
    public int Lead { get; set; }
}
