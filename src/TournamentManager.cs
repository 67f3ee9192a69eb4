using System;
using System.Collections.Generic;

/// <summary>
/// 大会の組合せと進行
/// </summary>
public static class TournamentManager
{
    public static List<List<TournamentEntry>> TournamentTable { get; set; } = new List<List<TournamentEntry>>();

    public static bool IsCreatingTournament { get; set; }

    public static bool IsTournamentEnd
    {
        get { throw new NotImplementedException("issue #4"); }
    }

    /// <summary>
    /// 組合せ表があるか（大会が終わると表を空にする）
    /// </summary>
    public static bool IsExistTournament()
    {
        return TournamentTable.Count > 0;
    }

    public static void CreateTournamentLocal(int stateId, bool isSheed)
    {
        throw new NotImplementedException("issue #4");
    }

    public static void CreateTournamentLocalFinal(int stateId)
    {
        throw new NotImplementedException("issue #4");
    }

    public static void CreateTournamentFinal(int stateId, int maxRound)
    {
        throw new NotImplementedException("issue #4");
    }

    public static void TournamentToSchedule(List<GameSchedule> gameScheduleList, bool flag, int round)
    {
        throw new NotImplementedException("issue #4");
    }

    public static void DoOtherGames()
    {
        throw new NotImplementedException("issue #4");
    }

    public static int GetMaxRound(int stateId, bool isSheed)
    {
        throw new NotImplementedException("issue #4");
    }
}
