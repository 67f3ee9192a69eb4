/// <summary>
/// 組合せ表の一枠
/// </summary>
public class TournamentEntry
{
    /// <summary>
    /// The state that was passed when the table was made; it is 0 for the area and national
    /// brackets.
    /// </summary>
    public int StateId { get; set; }
    public bool IsSheed { get; set; }
    /// <summary>
    /// Null means the slot is a bye or the result is not decided yet.
    /// </summary>
    public School School { get; set; }
}
