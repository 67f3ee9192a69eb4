/*
 * Builds and runs knockout brackets in the shared static TournamentTable. CreateTournamentLocal,
 * CreateTournamentLocalFinal and CreateTournamentFinal each choose opponents from SchoolDao data
 * and then call CreateTable. TournamentToSchedule turns the table into game schedules for the
 * player's school. DoOtherGames settles one round per call. GetMaxRound for stateId 0 reads the
 * existing table, so it must be called after a bracket exists.
 */
using System.Collections.Generic;

/// <summary>
/// 大会の組合せと進行
/// TournamentTable[0] は抽選で決まった枠（School が null の枠は不戦勝）、
/// TournamentTable[r] は r 回戦の勝者の枠（最後の行が優勝校）。
/// r 回戦の i 試合目は TournamentTable[r-1] の 2i 枠と 2i+1 枠の対戦。
/// </summary>
public static class TournamentManager
{
    // 地区大会の回戦数（出場は 1 << 3 = 8校）
    const int LOCAL_FINAL_ROUNDS = 3;

    /// <summary>
    /// SavedGame saves and restores this table directly.
    /// </summary>
    public static List<List<TournamentEntry>> TournamentTable { get; set; } = new List<List<TournamentEntry>>();

    public static bool IsCreatingTournament { get; set; }

    /// <summary>
    /// 優勝校が決まっていればTrue
    /// </summary>
    public static bool IsTournamentEnd
    {
        // The last row has a single entry, because row r holds size >> r slots.
        get { return TournamentTable.Count > 0 && TournamentTable[TournamentTable.Count - 1][0].School != null; }
    }

    /// <summary>
    /// 組合せ表があるか（大会が終わると表を空にする）
    /// </summary>
    public static bool IsExistTournament()
    {
        return TournamentTable.Count > 0;
    }

    /// <summary>
    /// 県の地区予選。シードなら我が校と人気の高い学校が1回戦不戦勝
    /// </summary>
    public static void CreateTournamentLocal(int stateId, bool isSheed)
    {
        // Opponents are shuffled before the popularity sort, so the starting order among schools
        // with equal popularity varies. In a seeded bracket the most popular opponents take the
        // byes that remain after the player's school.
        List<School> others = new SchoolDao().LoadSchools(stateId);
        others.RemoveAll(s => s.Id == GameData.GetMySchool().Id);
        Shuffle(others);
        if (isSheed)
        {
            others.Sort((a, b) => b.Popular - a.Popular);
        }
        // GetMaxRound gives one round less for a seed, so adding 1 back restores the full bracket
        // height. For example, 20 schools seeded give 5 rounds and 32 slots, with the player's
        // school and the top 11 receiving byes.
        CreateTable(others, GetMaxRound(stateId, isSheed) + (isSheed ? 1 : 0), stateId, isSheed);
    }

    /// <summary>
    /// 地区大会（同じ地区の人気上位校と）
    /// </summary>
    public static void CreateTournamentLocalFinal(int stateId)
    {
        int area = GameDictionalies.GetArea(stateId);
        List<School> others = new List<School>();
        // Scans state ids 1 to 47 and keeps the schools in the same area as stateId.
        for (int i = 1; i <= 47; i++)
        {
            if (GameDictionalies.GetArea(i) == area)
            {
                others.AddRange(new SchoolDao().LoadSchools(i));
            }
        }
        others.RemoveAll(s => s.Id == GameData.GetMySchool().Id);
        others.Sort((a, b) => b.Popular - a.Popular);
        // Keeps the 7 most popular schools, so that with the player's school they fill 8 slots
        // over 3 rounds. With fewer than 7 candidates the count becomes negative and RemoveRange
        // throws.
        others.RemoveRange((1 << LOCAL_FINAL_ROUNDS) - 1, others.Count - ((1 << LOCAL_FINAL_ROUNDS) - 1));
        // Selection is by popularity, but the shuffle makes bracket placement random.
        Shuffle(others);
        CreateTable(others, LOCAL_FINAL_ROUNDS, 0, false);
    }

    /// <summary>
    /// 甲子園（他の都道府県の代表と。maxRound 回戦まで）
    /// </summary>
    public static void CreateTournamentFinal(int stateId, int maxRound)
    {
        List<School> others = new List<School>();
        for (int i = 1; i <= 47; i++)
        {
            if (i != stateId)
            {
                List<School> schools = new SchoolDao().LoadSchools(i);
                schools.Sort((a, b) => b.Popular - a.Popular);
                // Takes the most popular school of each other state, so every state needs at least
                // one school in the file.
                others.Add(schools[0]);
            }
        }
        // 枠より多ければ人気の高い代表から
        others.Sort((a, b) => b.Popular - a.Popular);
        int size = 1 << maxRound;
        if (others.Count > size - 1)
        {
            // Keeps size minus 1 representatives, leaving one slot for the player's school. For
            // example, maxRound 6 gives 64 slots and 63 others.
            others.RemoveRange(size - 1, others.Count - (size - 1));
        }
        Shuffle(others);
        CreateTable(others, maxRound, 0, false);
    }

    /// <summary>
    /// 組合せ表を作る。others の先頭から順に不戦勝の枠に入る。
    /// シードでなければ我が校は不戦勝にならない（最後の組に入る）
    /// </summary>
    private static void CreateTable(List<School> others, int maxRound, int stateId, bool isSheed)
    {
        // Seeding puts the player's school first, so it lands in the first bye pair. Otherwise it
        // goes last, into the last pair.
        List<School> schools = new List<School>(others);
        if (isSheed)
        {
            schools.Insert(0, GameData.GetMySchool());
        }
        else
        {
            schools.Add(GameData.GetMySchool());
        }

        int size = 1 << maxRound;
        // Each bye pair takes one school and every other pair takes two. With 20 schools and 32
        // slots, for example, there are 12 bye pairs and 4 full pairs.
        int byes = size - schools.Count;
        List<School[]> pairs = new List<School[]>();
        int n = 0;
        for (int i = 0; i < size / 2; i++)
        {
            if (i < byes)
            {
                pairs.Add(new School[] { schools[n], null });
                n++;
            }
            else
            {
                pairs.Add(new School[] { schools[n], schools[n + 1] });
                n += 2;
            }
        }
        // Shuffling whole pairs moves matchups around the bracket without changing who meets whom
        // in round 1.
        Shuffle(pairs);

        TournamentTable.Clear();
        // Row r has size >> r entries; for maxRound 3 that is 8, 4, 2 and 1.
        for (int r = 0; r <= maxRound; r++)
        {
            List<TournamentEntry> row = new List<TournamentEntry>();
            for (int i = 0; i < size >> r; i++)
            {
                TournamentEntry entry = new TournamentEntry();
                entry.StateId = stateId;
                entry.IsSheed = isSheed;
                if (r == 0)
                {
                    // Slot i takes pairs[i / 2][i % 2], so a bye's null always sits in the odd
                    // slot.
                    entry.School = pairs[i / 2][i % 2];
                }
                else if (r == 1 && pairs[i][1] == null)
                {
                    // 不戦勝
                    entry.School = pairs[i][0];
                }
                row.Add(entry);
            }
            TournamentTable.Add(row);
        }
    }

    /// <summary>
    /// 我が校の試合（1試合目から決勝まで）をスケジュールに入れる。
    /// 試合は抽選日の10日後から3日おき
    /// </summary>
    public static void TournamentToSchedule(List<GameSchedule> gameScheduleList, bool isAllRounds, int round)
    {
        // The slot is the player's index in row 0, and slot ^ 1 is the first-round partner.
        int slot = TournamentTable[0].FindIndex(e => e.School != null && e.School.Id == GameData.GetMySchool().Id);
        // 1回戦が不戦勝なら我が校の1試合目は2回戦
        int offset = TournamentTable[0][slot ^ 1].School == null ? 1 : 0;
        int lotteryTurn = GameData.GetLastLotteryTurn();

        // One game is added per round the player must play. For example, 4 rows with no bye give
        // games 1 to 3, while a bye starts at table round 2.
        for (int game = 1; game <= TournamentTable.Count - 1 - offset; game++)
        {
            int tableRound = game + offset;
            GameSchedule schedule = new GameSchedule();
            schedule.TournamentRound = game;
            // The game id is the slot's index in that round's row. For example, slot 5 in round 2
            // gives 5 >> 2 = 1.
            schedule.TournamentGameId = slot >> tableRound;
            // Table round 1 falls 10 turns after the lottery and each later round 3 turns more;
            // round 2 is lottery + 13.
            schedule.Turn = lotteryTurn + 7 + tableRound * 3;
            // 相手は前の回戦の隣の枠（まだ決まっていなければ0）
            School other = TournamentTable[tableRound - 1][(slot >> (tableRound - 1)) ^ 1].School;
            schedule.OtherTeamId = other == null ? 0 : other.Id;
            gameScheduleList.Add(schedule);
        }
        IsCreatingTournament = false;
    }

    /// <summary>
    /// 決着していない一番早い回戦の試合を、学校の力（人気）で決める。
    /// 我が校が残っていれば（試合が取り消されていれば）不戦敗
    /// </summary>
    public static void DoOtherGames()
    {
        // Finds the earliest row that still has an empty entry, fills every empty entry in it from
        // the previous row, and returns, so each call settles one round. Bye winners in row 1 are
        // already set and are skipped.
        for (int r = 1; r < TournamentTable.Count; r++)
        {
            if (!TournamentTable[r].Exists(e => e.School == null))
            {
                continue;
            }
            for (int i = 0; i < TournamentTable[r].Count; i++)
            {
                if (TournamentTable[r][i].School == null)
                {
                    // The pair in the previous row must be filled in. GetWinner reads Id from both
                    // schools.
                    TournamentTable[r][i].School = GetWinner(TournamentTable[r - 1][2 * i].School, TournamentTable[r - 1][2 * i + 1].School);
                }
            }
            return;
        }
    }

    private static School GetWinner(School a, School b)
    {
        if (a.Id == GameData.GetMySchool().Id)
        {
            return b;
        }
        if (b.Id == GameData.GetMySchool().Id)
        {
            return a;
        }
        // Range is exclusive at the top, so the roll runs from 0 to a + b + 1 and a wins on a + 1
        // of those a + b + 2 outcomes. For example, popularity 3 against 5 gives a 4 in 10 chance,
        // and 0 against 0 gives even odds.
        return UnityEngine.Random.Range(0, a.Popular + b.Popular + 2) <= a.Popular ? a : b;
    }

    /// <summary>
    /// 優勝までの我が校の試合数。県大会は学校数で決まり、シードなら1試合少ない。
    /// 甲子園・地区大会（stateId 0）は組合せ表の回戦数
    /// </summary>
    public static int GetMaxRound(int stateId, bool isSheed)
    {
        if (stateId <= 0)
        {
            // For stateId 0 or less, the round count comes from the existing table, not from the
            // school file.
            return TournamentTable.Count - 1;
        }
        int count = new SchoolDao().LoadSchools(stateId).Count;
        // 全校が入る枠（2の累乗）の回戦数。シードには不戦勝の空き枠が要る
        int rounds = 0;
        // For example, 20 schools unseeded need 32 slots and 5 rounds. Seeded, 21 slots are
        // needed, still 5 rounds, but one fewer game is returned, giving 4.
        while ((1 << rounds) < count + (isSheed ? 1 : 0))
        {
            rounds++;
        }
        return isSheed ? rounds - 1 : rounds;
    }

    private static void Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            // The integer Range excludes its top bound, so j runs from 0 to i. This is a
            // Fisher–Yates shuffle that uses Unity's random generator.
            int j = UnityEngine.Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
    }
}
