/*
 * Player helpers for slump and yips recovery, judged from temporary per-session stats. A separate
 * helper snapshots the roster so state before and after time advances can be compared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 選手まわりの補助
/// </summary>
public static class GameUtil
{
    /// <summary>
    /// スランプ（イップス）脱出の判定。2安打か本塁打の打者、3回以上投げた投手は脱出する。
    /// 試合でなければ練習の仮の成績はここで消す
    /// </summary>
    public static void CheckEscapeSlump(Player player, bool isGame)
    {
        PlayerRecord record = player.PlayerRecord;
        // Batters need 2 or more hits or a home run; pitchers with yips need 3 or more innings
        // thrown. Both checks read the Tmp counters.
        if ((player.IsInSlump && (record.CountHitTmp >= 2 || record.CountHomeRunTmp > 0))
            || (player.IsYips && record.ThrowIningTmp >= 3))
        {
            // スランプの境目（調子25）まで戻し、調子の波を上向きに
            player.Condition = Math.Max(player.Condition, 25);
            // Example: Condition 12 becomes 25 while 40 stays 40, and a velocity of -2 becomes 1.
            player.ConditionVelocity = Math.Max(player.ConditionVelocity, 1);
        }
        // In games the Tmp counters keep accumulating; otherwise they are reset on every call,
        // whether or not the player escaped.
        if (!isGame)
        {
            record.CountHitTmp = 0;
            record.CountHomeRunTmp = 0;
            record.ThrowIningTmp = 0;
        }
    }

    /// <summary>
    /// スランプ脱出の判定をして、脱出した選手を返す
    /// </summary>
    public static List<Player> CheckEscapeSlump(List<Player> players, bool isGame)
    {
        List<Player> escapes = new List<Player>();
        foreach (Player player in players)
        {
            // Captured before the check, because the check may change the slump state.
            bool isInSlump = player.IsInSlump;
            CheckEscapeSlump(player, isGame);
            if (isInSlump && !player.IsInSlump)
            {
                escapes.Add(player);
            }
        }
        return escapes;
    }

    /// <summary>
    /// 所属選手の写し（時間を進める前後の比較用）
    /// </summary>
    public static List<Player> CreateTmpPlayerList()
    {
        List<Player> players = new List<Player>();
        foreach (Player player in GameData.GetMyPlayers())
        {
            Pitcher copy = new Pitcher();
            // Walks from the runtime type up through each base type, because DeclaredOnly with
            // NonPublic returns only the private fields declared on that exact type.
            for (Type type = player.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Reference-type fields end up shared with the original, not cloned.
                    field.SetValue(copy, field.GetValue(player));
                }
            }
            // The two dictionaries are replaced with new copies so later edits to the originals do
            // not show in the snapshot.
            copy.SpecialSkills = new Dictionary<Player.Skill, int>(player.SpecialSkills);
            // The cast expects each roster player to be a Pitcher; the copy itself is always
            // created as one.
            copy.SpecialBallList = new Dictionary<SpecialBall, int>(((Pitcher)player).SpecialBallList);
            players.Add(copy);
        }
        return players;
    }
}
