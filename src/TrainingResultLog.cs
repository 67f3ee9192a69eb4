/*
 * Holds one result text per player, added through DictionaryUtil.Add, plus an IsGetNewBall flag.
 */
using System.Collections.Generic;

/// <summary>
/// 練習結果の記録
/// </summary>
public class TrainingResultLog
{
    public Dictionary<Player, string> Log { get; set; } = new Dictionary<Player, string>();

    public bool IsGetNewBall { get; set; }

    public void AddLog(Player player, string log)
    {
        DictionaryUtil.Add(Log, player, log);
    }
}
