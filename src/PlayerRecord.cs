/// <summary>
/// 選手の成績と進路
/// </summary>
public class PlayerRecord
{
    /// <summary>
    /// Members are numbered from 0 in the listed order, POWER 0 up to PRO_HIGH 11, so inserting or
    /// reordering members changes their numbers.
    /// </summary>
    public enum FuturePath
    {
        POWER,
        COMPANY,
        TEACHER,
        RESEARCHER,
        MASTER,
        ARTIST,
        SALESMAN,
        PRIME,
        PRO_AMATEUR,
        PRO_UNIVERCITY,
        PRO_LOW,
        PRO_HIGH,
    }

    /// <summary>
    /// Same implicit numbering: PRO 0, AMATEUR 1, RETIRE 2.
    /// </summary>
    public enum FuturePathBase
    {
        PRO,
        AMATEUR,
        RETIRE,
    }

    public int BatterBox { get; set; }
    public int CountBat { get; set; }
    public int CountHit { get; set; }
    public int Count4Ball { get; set; }
    public int CountRuida { get; set; }
    public int CountSteal { get; set; }
    public int CountHitTmp { get; set; }
    public int CountHomeRunTmp { get; set; }

    public int ThrowIning { get; set; }
    public int ThrowIningTmp { get; set; }
    public int CountGetStrike { get; set; }
    public int CountGiveHitAndBall { get; set; }

    public int ScoutPointBat { get; set; }
    public int ScoutPointPitch { get; set; }
    public int ScoutPointStartedYear { get; set; }
    public int DraftRank { get; set; }
    /// <summary>
    /// A new record starts with POWER here and PRO below, the 0 values, until they are set.
    /// </summary>
    public FuturePath FuturePathEnum { get; set; }
    public FuturePathBase FuturePathBaseEnum { get; set; }
}
