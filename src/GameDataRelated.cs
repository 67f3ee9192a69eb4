/*
 * Keeps the game's shared state in static fields of GameData, which any scene reads and writes
 * without an instance: the school, manager, players, current turn, training plans and match
 * schedule. The turn counter drives a calendar of 7-day weeks, MAX_WEEK weeks per month and 12
 * months per year starting in April. The date, lottery, graduation and tournament checks all
 * derive from that counter together with the GameSchedule list. Lazy getters create the school,
 * manager, player list, help flags and pitch table on first use. Small data classes follow:
 * GameSchedule, IningLog, Item, Manager built from a Pitcher, and the Person base class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/**
* 「戦う君のいる球場」ゲーム固有のデータ・変数を扱うクラス
*/
public class GameData
{
    /// <summary>
    /// Keys for HelpEventFlags; Trouble is the only key.
    /// </summary>
    public enum HelpKey
    {
        Trouble,
    }

    static private bool isFromGame = false;
    static private bool isTutorialWaiting = false;
    public static bool IsStartingTournamentGame = false;

    /* ゲーム固有データ */
    static School school;
    static Manager manager;
    /// <summary>
    /// Public field set by callers; CreateSupportManager builds a SupportManager but does not store
    /// it here.
    /// </summary>
    public static SupportManager Support;

    public static string PreScene;
    public static RecordSceneScript.Mode RecordSceneMode;

    /// <summary>
    /// Null until SetMyPlayers or GetMyPlayers runs. AddTurn and GetPerson iterate this field
    /// directly, so one of those must have run before they are called.
    /// </summary>
    static List<Player> myPlayers;
    /// <summary>
    /// Day counter for the whole game. Turn 0 is year 1, April, week 1, day 1, and every date
    /// property below is computed from it.
    /// </summary>
    static int nowTurn;

    /* 育成パート（一時的なデータ） */
    static Dictionary<int, Dictionary<int, TrainingStrategy>> trainingPlans = new Dictionary<int, Dictionary<int, TrainingStrategy>>();
    /// <summary>
    /// Outer key is the day of the week (1 to 7), inner key a training place (1 to
    /// TrainingSceneScript.MAX_PLACES), as InitTrainingData fills them.
    /// </summary>
    static Dictionary<int, Dictionary<int, Person>> trainingLeaders = new Dictionary<int, Dictionary<int, Person>>();

    /// <summary>
    /// Weeks per month. One month is 7 * MAX_WEEK turns and one year 84 * MAX_WEEK turns (252 with
    /// 3). Changing it moves every derived date, lottery turn and schedule window.
    /// </summary>
    public static int MAX_WEEK = 3;
    public static int MAX_TEST_GAME = 10;

    /* 試合関連 */
    static List<GameSchedule> gameScheduleList = new List<GameSchedule>();
    static List<School> requestedSchools = new List<School>();
    public static int NowTurn
    {
        get { return nowTurn; }
        set { nowTurn = value; }
    }

    /// <summary>
    /// Advances the calendar by one day and then recovers each player's energy. Each player's
    /// NowEnergy grows by a fifth of its ToughnessWithRusty.
    /// </summary>
    public static void AddTurn()
    {
        nowTurn++;
        foreach (Player player in myPlayers)
        {
            player.NowEnergy += player.ToughnessWithRusty / 5;
        }
        // 体力回復
    }

    // 現在の日付が大会の日付ならTrue
    public static bool IsTournamentNow()
    {
        foreach (GameSchedule gameSchedule in GameScheduleList)
        {
            // Matches a tournament game on the current turn or the one before it. For nowTurn 50,
            // schedules at turns 49 and 50 count. Non-tournament games, with round 0, never match.
            if (gameSchedule.Turn >= nowTurn - 1 && gameSchedule.Turn <= nowTurn && gameSchedule.IsTournament)
            {
                return true;
            }
        }
        return false;
    }

    // 今後の大会があるならTrue
    public static bool HasTournamentSchedule()
    {
        foreach (GameSchedule gameSchedule in GameScheduleList)
        {
            // Same one-day look-back as IsTournamentNow but with no upper bound, so any tournament
            // game from yesterday on counts.
            if (gameSchedule.Turn >= nowTurn - 1 && gameSchedule.IsTournament)
            {
                return true;
            }
        }
        return false;
    }

    // ７日が一週、３週間が一月、１２月が一年
    public static int NowYear { get { return nowTurn / 7 / MAX_WEEK / 12 + 1; } }
    /// <summary>
    /// Worked example for nowTurn 300: 300 / 7 = 42, 42 / 3 = 14, so NowYear is 14 / 12 + 1 = 2 and
    /// NowMonth is (14 + 3) % 12 + 1 = 6. NowWeek is 42 % 3 + 1 = 1 and NowDayInWeek is 300 % 7 + 1
    /// = 7. The +3 offset makes month index 0 land on April.
    /// </summary>
    public static int NowMonth { get { return (nowTurn / 7 / MAX_WEEK + 3) % 12 + 1; } }
    public static int NowWeek { get { return (nowTurn / 7) % MAX_WEEK + 1; } }
    public static int NowDayInWeek { get { return nowTurn % 7 + 1; } }
    public static string NowWeekStr
    {
        get
        {
            return NowYear + "年目" + NowMonth + "月　第" + NowWeek + "週";
        }
    }
    public static string NowDateStr
    {
        get
        {
            // Same as NowWeekStr plus the day in the week; for nowTurn 300 it ends in "第1週7日".
            return NowYear + "年目" + NowMonth + "月　第" + NowWeek + "週" + NowDayInWeek + "日";
        }
    }

    /**
     * 育成情報取得
     */
    public static Dictionary<int, Dictionary<int, TrainingStrategy>> TrainingPlans
    {
        get
        {
            return trainingPlans;
        }
        set
        {
            trainingPlans = value;
        }
    }

    public static Dictionary<int, Dictionary<int, Person>> TrainingLeaders
    {
        get
        {
            return trainingLeaders;
        }
        set
        {
            trainingLeaders = value;
        }
    }
    /**
     * 試合情報取得
     */
    public static List<GameSchedule> GameScheduleList
    {
        get
        {
            return gameScheduleList;
        }
        set
        {
            // Replaces the list reference, so code holding the old list no longer sees schedules
            // added through this property.
            gameScheduleList = value;
        }
    }

    public static List<School> RequestedSchools
    {
        get
        {
            return requestedSchools;
        }
        set
        {
            requestedSchools = value;
        }
    }

    /// <summary>
    /// Backing field for IsSelectSpecialTrainingMode.
    /// </summary>
    static bool isSelectingTournamentRival = false;
    /**
     * 大会で戦いたい相手を選んでいる状態ならTrue
     */
    public static bool IsSelectSpecialTrainingMode
    {
        get
        {
            return isSelectingTournamentRival;
        }
        set
        {
            isSelectingTournamentRival = value;
        }
    }

    /**
     * TrainingGuideの見たフェーズを知らせる整数
     */
    public static int TutorialPhase
    {
        get
        {
            return tutorialPhase;
        }
        set
        {
            tutorialPhase = value;
        }
    }

    /// <summary>
    /// Starts at 0; only this property reads or writes it in the code shown.
    /// </summary>
    static int tutorialPhase = 0;

    /**
     * TrainingGuideで監督のセリフを待たせるフラグ
     */
    public static bool IsTutorialWaiting
    {
        get
        {
            return isTutorialWaiting;
        }
        set
        {
            isTutorialWaiting = value;
        }
    }

    static Dictionary<HelpKey, bool> helpEventFlags;

    public static Dictionary<HelpKey, bool> HelpEventFlags
    {
        get
        {
            // Reads go through GetHelpEventFlags, so after assigning null the next read returns a
            // fresh empty dictionary.
            return GetHelpEventFlags();
        }
        set
        {
            helpEventFlags = value;
        }
    }

    /**
     * ヘルプフラグを一度生成してから返す
     */
    private static Dictionary<HelpKey, bool> GetHelpEventFlags()
    {
        if (helpEventFlags == null)
        {
            helpEventFlags = new Dictionary<HelpKey, bool>();
        }
        return helpEventFlags;
    }

    public static bool IsFromGame
    {
        get
        {
            return isFromGame;
        }
        set
        {
            isFromGame = value;
        }
    }
    /**
     * 今週の指定の曜日のターン番号を求める
     * @param day 週の何日目か
     */
    static public int GetTurnFromDay(int day)
    {
        // Returns the turn of the given day in the current week. For nowTurn 300 (day 7), day 1
        // gives 300 - 7 + 1 = 294.
        return nowTurn - NowDayInWeek + day;
    }

    /**
     * その日に試合があるかどうかを判断する
     * @param turn ターン番号
     */
    static public bool IsGameDay(int turn = -1)
    {
        // -1 is the sentinel for "the current turn".
        if (turn == -1)
        {
            turn = NowTurn;
        }

        // Any schedule on that turn counts, whether or not it is a tournament game.
        return (GetNowGameSchedule(turn) != null);
    }

    /**
     * 4/2月曜日を判定
     */
    static public bool IsYearStartDay()
    {
        // True once a year, on turn 7 of each 252-turn year (April, week 2, day 1), one week after
        // IsYearEndDay.
        if (NowMonth == 4 && NowWeek == 2 && NowDayInWeek == 1)
        {
            return true;
        }
        return false;
    }

    static public bool IsGraduateDay(int turn = -1)
    {
        if (turn == -1)
        {
            turn = NowTurn;
        }
        // A school that has already graduated never gets another graduation day.
        if (GetMySchool().IsGraduated)
        {
            return false;
        }


        // In July, graduation comes as soon as no tournament game remains from yesterday on and
        // the school has not entered the final.
        if (NowMonth == 7 && !HasTournamentSchedule() && !GetMySchool().IsEntryFinal)
        {
            return true;
        }
        // In August after the first week, graduation comes once no tournament games remain.
        if (NowMonth == 8 && NowWeek > 1 && !HasTournamentSchedule())
        {
            return true;
        }
        // Fallback: the first day of September is always a graduation day for a school not yet
        // graduated.
        if (NowMonth == 9 && NowWeek == 1 && NowDayInWeek == 1)
        {
            return true;
        }

        return false;
    }

    static public bool IsYearEndDay(int turn = -1)
    {
        if (turn == -1)
        {
            turn = NowTurn;
        }
        // True on April, week 1, day 1, that is, on each turn that is a multiple of 7 * MAX_WEEK *
        // 12, turn 0 included.
        if (NowMonth == 4 && NowWeek == 1 && NowDayInWeek == 1)
        {
            return true;
        }
        return false;
    }

    /**
     * その日に組合せ抽選があるかどうかを判断する
     * @param turn ターン番号
     */
    static public bool IsLotteryTurn(int turn)
    {
        // Any nonzero draw type from GetLotteryTournamentType makes the turn a lottery turn.
        return (GetLotteryTournamentType(turn) > 0);
    }

    /**
     * どの組合せ抽選があるかを判断する
     * 1:地区予選2:甲子園本選3:地区本選予選なし4:甲子園開始
     * @param turn ターン番号
     */
    static public int GetLotteryTournamentType(int turn)
    {
        int maxweek = MAX_WEEK;
        // Month, week and day are recomputed from the given turn with the same formulas as
        // NowMonth, NowWeek and NowDayInWeek, so future or past turns can be tested.
        int month = (turn / 7 / MAX_WEEK + 3) % 12 + 1;
        int week = (turn / 7) % MAX_WEEK + 1;
        int day = turn % 7 + 1;

        // 県大会は「全部の試合のある週」の火曜に抽選
        if (month == 6 || month == 9)
        {
            // June and September use week 2 as the draw week instead of the last week of the
            // month.
            maxweek = 2;
        }

        // 地区予選
        if (month == 6 || month == 9)
        {
            // Example: turn 49 gives 49 / 7 = 7, month (7 / 3 + 3) % 12 + 1 = 6, week 7 % 3 + 1 =
            // 2, day 1, so it returns 1.
            if (week == maxweek && day == 1)
            {
                return 1;
            }
        }

        // 地区本選
        if (GetMySchool().IsEntryLocalFinal && month == 10 && week == MAX_WEEK && day == 1)
        {
            // Area final draw on the first day of October's last week, only when the school
            // entered the local final.
            return 3;
        }

        // 組合せ
        if (GetMySchool().IsEntryFinal)
        {
            // Summer national draw on July, last week, day 1; the spring one (returned as 4) on
            // February, last week, day 1. Both apply only when IsEntryFinal is set.
            if (month == 7 && week == MAX_WEEK && day == 1)
            {
                return 2;
            }
            if (month == 2 && week == MAX_WEEK && day == 1)
            {
                return 4;
            }
        }

        // No draw on this turn.
        return 0;
    }

    /**
     * 最後に抽選があった時を得る
     */
    static public int GetLastLotteryTurn()
    {
        // Walks backward from the current turn. Turn 0 is never tested, and an April turn is
        // tested before the loop stops, so the search stays within the current school year.
        for (int i = NowTurn; i > 0; i--)
        {
            if (IsLotteryTurn(i))
            {
                return i;
            }
            // This is the month formula applied to i; reaching April ends the search with -1.
            if ((i / 7 / MAX_WEEK + 3) % 12 + 1 == 4)
            {
                break;
            }
        }
        return -1;
    }

    /**
     * この次の抽選があるターンを得る
     */
    static public int GetLotteryTurn()
    {
        // Walks forward from the current turn (turn 0 included) and stops after the last turn of
        // March, so only draws before the next school year are found. It returns -1 otherwise.
        for (int i = NowTurn; i >= 0; i++)
        {
            if (IsLotteryTurn(i))
            {
                return i;
            }
            // With MAX_WEEK 3 the break happens at turns 251, 503 and so on, the last day of each
            // March.
            if ((i + 1) % (7 * MAX_WEEK * 12) == 0)
            {
                break;
            }
        }
        return -1;
    }

    /**
     * 現在大会中か、大会に向けてスケジュールがあるか
     */
    static public string GetNowTournamentStr()
    {
        // TournamentTable is indexed below only after IsExistTournament returns true.
        if (!TournamentManager.IsExistTournament())
        {
            return "";
        }

        // A positive StateId on the first entry of the second row marks a prefecture preliminary,
        // which takes priority over the month checks.
        if (TournamentManager.TournamentTable[1][0].StateId > 0)
        {
            return GameDictionalies.GetStateName(GetMySchool().StateId) + "地区予選";
        }
        // With no prefecture tournament, the month decides the label: February–March spring,
        // July–August summer, October–November area tournament; other months give an empty string.
        if (NowMonth == 2 || NowMonth == 3)
        {
            return "春の甲子園";
        }
        if (NowMonth == 8 || NowMonth == 7)
        {
            return "夏の甲子園";
        }
        if (NowMonth == 10 || NowMonth == 11)
        {
            return GameDictionalies.GetAreaName(GetMySchool().StateId) + "大会";
        }

        return "";
    }

    /**
     * 出場中、または出場が決まった大会の表示文字列を返す
     */
    static public string GetNowTargetTournamentStr()
    {
        // 甲子園
        if (GetMySchool().IsEntryFinal)
        {
            if (NowMonth >= 11 || NowMonth <= 3)
            {
                // The schedule checks below cover the rest of this week, next week and the week
                // after. For nowTurn 9 they test turns 9–13, 14–20 and 21–27. A tournament with no
                // game in that window falls through and returns an empty string.
                if (TournamentManager.IsExistTournament())
                {
                    // 現在大会中
                    if (ExistGameScheduleWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn + 7))
                    {
                        return "春の甲子園出場中";
                    }
                }
                else
                {
                    // 地区代表
                    return "春の甲子園出場決定！";
                }
                // 大会中、大会スケジュール無し
            }
            else if (NowMonth == 7 || NowMonth == 8)
            {
                // Summer national window, July and August, with the same tournament and schedule
                // checks as the spring branch.
                if (TournamentManager.IsExistTournament())
                {
                    // 現在大会中
                    if (ExistGameScheduleWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn + 7))
                    {
                        return "夏の甲子園出場中";
                    }
                }
                else
                {
                    // 地区代表
                    return "夏の甲子園出場決定！";
                }
                // 大会中、大会スケジュール無し
            }
        }
        else if (GetMySchool().IsEntryLocalFinal)
        {
            if (NowMonth == 9 || NowMonth == 10 || NowMonth == 11)
            {
                // A school in the area final (but not the national) is labelled by area name from
                // September to November.
                if (TournamentManager.IsExistTournament())
                {
                    // 優勝してない、現在大会中、大会決定後
                    if (ExistGameScheduleWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn + 7))
                    {
                        return GameDictionalies.GetAreaName(GetMySchool().StateId) + "大会出場中";
                    }
                }
                else
                {
                    //  地区代表
                    return GameDictionalies.GetAreaName(GetMySchool().StateId) + "大会出場決定";
                }
                // 大会中、大会スケジュール無し
            }
        }
        else
        {
            // A school in neither final only gets a label during a running tournament with games
            // in the window, and only in June–July (summer) or September–November (autumn).
            if (TournamentManager.IsExistTournament())
            {
                // 優勝してない、現在大会中、大会決定後
                if (ExistGameScheduleWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn) || ExistGameScheduleNextWeek(nowTurn + 7))
                {
                    if (NowMonth == 6 || NowMonth == 7)
                    {
                        return "夏季" + GameDictionalies.GetStateName(GetMySchool().StateId) + "地区予選出場中";
                    }
                    else if (NowMonth == 9 || NowMonth == 10 || NowMonth == 11)
                    {
                        return "秋季" + GameDictionalies.GetStateName(GetMySchool().StateId) + "地区予選出場中";
                    }
                }
                // else大会スケジュール無し
            }
        }
        // Empty string when no branch matched, including off-season months and tournaments with no
        // nearby games.
        return "";
    }

    /**
     * 大会のスケジュールの時、試合回数を返す。NULLなら大会ではない
     */
    public static string GetTournamentRoundText()
    {
        GameSchedule gameSchedule = GetNowGameSchedule(NowTurn);

        if (gameSchedule != null && gameSchedule.IsTournament)
        {
            // The maximum round count comes from the current tournament's StateId and seed flag on
            // its first table entry.
            int maxRound = TournamentManager.GetMaxRound(TournamentManager.TournamentTable[1][0].StateId, TournamentManager.TournamentTable[1][0].IsSheed);
            int round = gameSchedule.TournamentRound;

            // Example with maxRound 6: round 6 is the final, 5 the semifinal, 4 the quarterfinal,
            // and round 3 gives "3回戦".
            if (round == maxRound)
            {
                return "決勝";
            }
            else if (round + 1 == maxRound)
            {
                return "準決勝";
            }
            else if (round + 2 == maxRound)
            {
                return "準々決勝";
            }
            else
            {
                return String.Format("{0}回戦", round);
            }
        }
        return null;
    }

    /**
     * 現在日のゲームスケジュール
     * @return なかったらnull
     */
    static public GameSchedule GetNowGameSchedule(int turn)
    {
        foreach (GameSchedule gameSchedule in GameScheduleList)
        {
            // Returns the first schedule in list order for that turn, so if two share a turn the
            // later one is never returned.
            if (turn == gameSchedule.Turn)
            {
                return gameSchedule;
            }
        }
        return null;
    }

    /**
     * 週あたり
     */
    static public bool ExistGameScheduleNextWeek(int turn)
    {
        // Moves to the first day of the next week and checks that week. Turn 9 becomes 9 + 7 - 2 =
        // 14, so turns 14–20 are checked.
        return ExistGameScheduleWeek(turn + 7 - turn % 7);
    }

    /**
     * 週あたり
     */
    static public bool ExistGameScheduleWeek(int turn)
    {
        // The last turn of the week that contains turn. For turn 9: 9 % 7 = 2, so endTurn = 9 + 7
        // - 2 - 1 = 13. Only turns 9 to 13 are checked, not the earlier days of that week.
        int endTurn = turn + 7 - turn % 7 - 1;
        foreach (GameSchedule gameSchedule in GameScheduleList)
        {
            if (gameSchedule.Turn >= turn && gameSchedule.Turn <= endTurn)
            {
                return true;
            }
        }
        return false;
    }

    static public bool DeleteGameScheduleMonth(int turn)
    {
        // End of the span that runs from turn to the last day of the MAX_WEEK-th week counting
        // from turn's week. For turn 9 it is 9 + 21 - 2 - 1 = 27, so turns 9–27 are removed.
        int endTurn = turn + 7 * MAX_WEEK - turn % 7 - 1;
        // Matches are collected first and removed in a second loop, because removing from a List
        // while a foreach walks it throws InvalidOperationException.
        List<GameSchedule> deleteSchedule = new List<GameSchedule>();
        foreach (GameSchedule gameSchedule in GameScheduleList)
        {
            if (gameSchedule.Turn >= turn && gameSchedule.Turn <= endTurn)
            {
                deleteSchedule.Add(gameSchedule);
            }
        }
        bool isDeleted = false;
        foreach (GameSchedule gameSchedule in deleteSchedule)
        {
            GameScheduleList.Remove(gameSchedule);
            isDeleted = true;
        }
        // True only if at least one schedule was removed.
        return isDeleted;
    }

    /**
     * 育成のデータを初期化する
     */
    static public void InitTrainingData()
    {
        // Builds an entry for each day 1–7 with every place set to null, meaning no strategy or
        // leader chosen.
        for (int i = 1; i <= 7; i++)
        {
            Dictionary<int, TrainingStrategy> plan = new Dictionary<int, TrainingStrategy>();
            Dictionary<int, Person> leader = new Dictionary<int, Person>();
            for (int n = 1; n <= TrainingSceneScript.MAX_PLACES; n++)
            {
                plan[n] = null;
                leader[n] = null;
            }
            // Overwrites the entries for days 1–7 in the existing dictionaries; entries under
            // other keys are left as they are.
            TrainingPlans[i] = plan;
            TrainingLeaders[i] = leader;
        }
    }

    /* 所属校を設定 */
    static public void SetSchool(School param)
    {
        school = param;
    }

    /* 所属校を取得 */
    static public School GetMySchool()
    {
        // Lazily creates an empty School, so callers never get null; SetSchool(null) leads to a
        // fresh School on the next call.
        if (school == null)
        {
            school = new School();
        }
        return school;
    }

    /* マネージャーを設定 */
    static public void SetManager(Manager param)
    {
        manager = param;
    }

    /* マネージャー取得 */
    static public Manager GetManager()
    {
        // Same lazy creation as GetMySchool, for the manager.
        if (manager == null)
        {
            manager = new Manager();
        }
        return manager;
    }



    /* 所属選手を設定 */
    static public void SetMyPlayers(List<Player> players)
    {
        myPlayers = players;
    }

    /* 所属選手を取得 */
    static public List<Player> GetMyPlayers()
    {
        // Stores the new list in myPlayers, so later AddTurn and GetPerson calls iterate it.
        if (myPlayers == null)
        {
            myPlayers = new List<Player>();
        }
        return myPlayers;
    }

    /* 所属選手のうち学生だけを取得 */
    static public List<Player> GetMyActivePlayers()
    {
        // Returns a throwaway empty list without storing it, unlike GetMyPlayers.
        if (myPlayers == null)
        {
            return new List<Player>();
        }
        // FindAll returns a new list, so adding to or removing from the result does not change
        // myPlayers.
        return myPlayers.FindAll(n => n.IsStudent(NowYear));
    }


    /*IDから人物を特定 */
    static public Person GetPerson(int id)
    {
        // Id 0 means the manager. The field is returned as it stands, not through GetManager, so
        // it is null if no manager was set or created. Manager.CreateManager leaves Id at 0, which
        // fits this mapping.
        if (id == 0)
        {
            return manager;
        }
        // Returns the first player with a matching id, or null when none matches.
        foreach (Player player in myPlayers)
        {
            if (player.Id == id)
            {
                return player;
            }
        }
        return null;
    }

    static Dictionary<int, SpecialBall> allSpecialBalls;
    static public Dictionary<int, SpecialBall> GetAllSpecialBalls()
    {
        // The table is cached; it is rebuilt only when missing or empty.
        if (allSpecialBalls != null && allSpecialBalls.Count > 0)
        {
            return allSpecialBalls;
        }

        // Builds 21 pitch types, each keyed by its BallEnum value's hash code, so lookups must use
        // the same GetHashCode key.
        allSpecialBalls = new Dictionary<int, SpecialBall>();
        allSpecialBalls[SpecialBall.BallEnum.Changeup.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Changeup, "チェンジアップ", SpecialBall.Category.Fall, 3, 10);
        allSpecialBalls[SpecialBall.BallEnum.Circle.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Circle, "サークルチェンジ", SpecialBall.Category.Inside, 3, 10);
        allSpecialBalls[SpecialBall.BallEnum.Curve.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Curve, "カーブ", SpecialBall.Category.Breaking, 3, 25);
        allSpecialBalls[SpecialBall.BallEnum.CurveSlow.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.CurveSlow, "スローカーブ", SpecialBall.Category.Breaking, 3, 8);
        allSpecialBalls[SpecialBall.BallEnum.CurveSmall.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.CurveSmall, "カーブもどき", SpecialBall.Category.Breaking, 1, 25);
        allSpecialBalls[SpecialBall.BallEnum.CurveSpecial.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.CurveSpecial, "ナイアガラカーブ", SpecialBall.Category.Breaking, 5, 2);
        allSpecialBalls[SpecialBall.BallEnum.Cutter.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Cutter, "カットボール", SpecialBall.Category.Slider, 4, 9);
        allSpecialBalls[SpecialBall.BallEnum.Fork.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Fork, "フォーク", SpecialBall.Category.Fall, 4, 15);
        allSpecialBalls[SpecialBall.BallEnum.ForkSpecial.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.ForkSpecial, "高速フォーク", SpecialBall.Category.Fall, 5, 2);
        allSpecialBalls[SpecialBall.BallEnum.Knuckle.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Knuckle, "ナックル", SpecialBall.Category.Miracle, 5, 1);
        allSpecialBalls[SpecialBall.BallEnum.KnuckleCurve.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.KnuckleCurve, "ナックルカーブ", SpecialBall.Category.Breaking, 4, 5);
        allSpecialBalls[SpecialBall.BallEnum.Screw.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Screw, "スクリュー", SpecialBall.Category.Inside, 4, 5);
        allSpecialBalls[SpecialBall.BallEnum.Shoot.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Shoot, "シュート", SpecialBall.Category.Inside, 3, 5);
        allSpecialBalls[SpecialBall.BallEnum.ShootSpecial.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.ShootSpecial, "カミソリシュート", SpecialBall.Category.Inside, 5, 2);
        allSpecialBalls[SpecialBall.BallEnum.Sinker.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Sinker, "シンカー", SpecialBall.Category.Fall, 3, 5);
        allSpecialBalls[SpecialBall.BallEnum.Slider.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Slider, "スライダー", SpecialBall.Category.Slider, 3, 60);
        allSpecialBalls[SpecialBall.BallEnum.SliderSpecial.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.SliderSpecial, "高速スライダー", SpecialBall.Category.Slider, 5, 2);
        allSpecialBalls[SpecialBall.BallEnum.Split.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.Split, "スプリット", SpecialBall.Category.Fall, 3, 10);
        allSpecialBalls[SpecialBall.BallEnum.SplitSmall.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.SplitSmall, "チェンジもどき", SpecialBall.Category.Fall, 2, 20);
        allSpecialBalls[SpecialBall.BallEnum.TwoSeam.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.TwoSeam, "ツーシーム", SpecialBall.Category.Inside, 2, 15);
        allSpecialBalls[SpecialBall.BallEnum.VSlider.GetHashCode()] = new SpecialBall(SpecialBall.BallEnum.VSlider, "縦スライダー", SpecialBall.Category.Fall, 3, 20);
        return allSpecialBalls;
    }

    static public bool ExistCaptain()
    {
        // Per CheckExistCaptain's mapping, 2 or 3 means a player with CaptainInt 1 exists.
        return CheckExistCaptain() >= 2;
    }
    static public bool ExistSubCaptain()
    {
        // 1 or 3 means a player with CaptainInt 2 exists.
        int chk = CheckExistCaptain();
        return chk == 1 || chk == 3;
    }

    static public bool ExistCaptains()
    {
        // 3 means both roles are filled.
        return CheckExistCaptain() == 3;
    }

    /**
     * 0未定、1主将、2副主将、3両方
     */
    static public int CheckExistCaptain()
    {
        bool existCaptain = false;
        bool existSubCaptain = false;
        // Scans every player, so several players with the same CaptainInt still give the same
        // result.
        foreach (Player player in GetMyPlayers())
        {
            if (player.CaptainInt == 1)
            {
                existCaptain = true;
            }
            if (player.CaptainInt == 2)
            {
                existSubCaptain = true;
            }
        }
        // Mapping: CaptainInt 1 alone gives 2, CaptainInt 2 alone gives 1, both give
        // 3, neither gives 0.
        if (existCaptain)
        {
            if (existSubCaptain)
            {
                return 3;
            }
            return 2;
        }
        else if (existSubCaptain)
        {
            return 1;
        }
        return 0;
    }

    static public Player GetCaptain()
    {
        foreach (Player player in GetMyPlayers())
        {
            // Returns the first player with CaptainInt 1 in list order, or null when none has it.
            if (player.CaptainInt == 1)
            {
                return player;
            }
        }
        return null;
    }

    static public Player GetSubCaptain()
    {
        foreach (Player player in GetMyPlayers())
        {
            if (player.CaptainInt == 2)
            {
                return player;
            }
        }
        return null;
    }
    public static SupportManager CreateSupportManager(int id)
    {
        SupportManager supportManager = new SupportManager();
        supportManager.Id = id;
        // Ids 0–3 get a name and an image key; any other id returns an object with only Id set.
        switch (id)
        {
            case 0:
                supportManager.NameFirst = "如月";
                supportManager.NameLast = "瑠衣";
                supportManager.Image = "kisaragi";
                break;
            case 1:
                supportManager.NameFirst = "柏崎";
                supportManager.NameLast = "メイ";
                supportManager.Image = "may";
                break;
            case 2:
                supportManager.NameFirst = "香月";
                supportManager.NameLast = "弥生";
                supportManager.Image = "yayoi";
                break;
            case 3:
                supportManager.NameFirst = "水無月";
                supportManager.NameLast = "涼";
                supportManager.Image = "minadsuki";
                break;
        }
        return supportManager;
    }
}


public class GameSchedule
{

    // Turn：GameData.nowTurnによって何月何日何回戦か、他チームの相手は誰かが解析可能になっている
    int turn = 0;
    /// <summary>
    /// Matches turn with GameData.NowTurn; IsGameDay and the tournament checks use it to find
    /// games.
    /// </summary>
    int otherTeamId = 0;
    int tournamentRound = 0;
    int tournamentGameId = 0;
    bool isVisitorGround = false;

    public int Turn
    {
        get
        {
            return turn;
        }
        set
        {
            turn = value;
        }
    }

    public int OtherTeamId
    {
        get
        {
            return otherTeamId;
        }
        set
        {
            otherTeamId = value;
        }
    }


    /// <summary>
    /// Derived from the round: 0 means an ordinary game, any positive round a tournament game.
    /// There is no separate flag to keep in sync.
    /// </summary>
    public bool IsTournament
    {
        get
        {
            return tournamentRound > 0;
        }
    }

    public int TournamentRound
    {
        get
        {
            return tournamentRound;
        }
        set
        {
            tournamentRound = value;
        }
    }

    public int TournamentGameId
    {
        get
        {
            return tournamentGameId;
        }
        set
        {
            tournamentGameId = value;
        }
    }

    // ここから下は結果記録用
    public bool IsVisitorGround
    {
        get
        {
            return isVisitorGround;
        }
        set
        {
            isVisitorGround = value;
        }
    }


}

/// <summary>
/// Serializable with SerializeField on the private fields, so Unity's serializer stores ining,
/// isTop and logText even though they are private.
/// </summary>
[System.Serializable]
public class IningLog
{
    [SerializeField]
    int ining;
    [SerializeField]
    bool isTop;
    [SerializeField]
    string logText;

    /**
     * ログに残すメッセージ。結構時間掛かるので生成はシーンを抜けて裏が良い気がする
     */
    public string LogText
    {
        get
        {
            return logText;
        }
        set
        {
            logText = value;
        }
    }

    public int Ining
    {
        get
        {
            return ining;
        }
        set
        {
            ining = value;
        }
    }

    public bool IsTop
    {
        get
        {
            return isTop;
        }
        set
        {
            isTop = value;
        }
    }
}

public class Item
{
    private int id = 0;
    private String name;
    private String description;
    private String imageFileName;

    public int Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
    public String Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }
    public String Description
    {
        get
        {
            return description;
        }
        set
        {
            description = value;
        }
    }
    public String ImageFileName
    {
        get
        {
            return imageFileName;
        }
        set
        {
            imageFileName = value;
        }
    }

    /// <summary>
    /// Ids 1–8 have fixed names and descriptions; ImageFileName is not set here and stays null.
    /// </summary>
    public static Item CreateItem(int id)
    {
        Item item = new Item();
        item.id = id;
        switch (id)
        {
            case 1:
                item.name = "グラウンド（大）";
                item.description = "専用グラウンドで効果的な練習ができるようになる。";
                break;
            case 2:
                item.name = "グラウンド（小）";
                item.description = "専用グラウンドで本格的な練習ができるようになる。";
                break;
            case 3:
                item.name = "屋内練習場";
                item.description = "屋内練習場で練習ができるようになる。";
                break;
            case 4:
                item.name = "ピッチングマシン";
                item.description = "マシン打撃練習ができるようになる。";
                break;
            case 5:
                item.name = "ノックマシン";
                item.description = "ノックの効果が上がる。";
                break;
            case 6:
                item.name = "ピッチングネット";
                item.description = "投球練習の効果が上がる。";
                break;
            case 7:
                item.name = "筋トレ用具";
                item.description = "筋力トレーニングの効果が上がる。";
                break;
            case 8:
                item.name = "タイヤ";
                item.description = "ダッシュの効果が増す。";
                break;
            // Any unknown id, including 0 or negatives, becomes the generic "その他" item while
            // keeping the given id.
            default:
                item.name = "その他";
                item.description = "その他";
                break;
        }
        return item;
    }
}
public class Manager : Person
{
    private int skillFielder; // 野手適性
    private int skillBattery; // バッテリー適性
    private int skillBat; // 打球
    private int skillRun; //走塁
    private int countYearWin; // 1年間の勝利数
    private int countYearLoose; // 1年間の敗北数
    private int countOneYearWin; // 1年目の速報での勝利数、あくまで速報を知っているのでランダム大会でも夏甲子園ランダムに意味を持たせる
    private int countTotalWin; // 通算勝利数
    private int countTotalWinKoushien;//通算甲子園勝利数
    private int countEntryKoushien;//通算甲子園出場数
    private int countChampionship;
    private int countProfessional;
    private int assessProfessional;
    private int firstVictoryYear;

    public int SkillFielder
    {
        get { return skillFielder; }
        set { skillFielder = value; }
    }
    public int SkillBattery
    {
        get { return skillBattery; }
        set { skillBattery = value; }
    }
    public int SkillBat
    {
        get { return skillBat; }
        set { skillBat = value; }
    }
    public int SkillRun
    {
        get { return skillRun; }
        set { skillRun = value; }
    }
    public int CountYearWin
    {
        get { return countYearWin; }
        set { countYearWin = value; }
    }

    /// <summary>
    /// Overrides Person.IsManager so code holding a Person can tell the manager apart.
    /// </summary>
    public override bool IsManager
    {
        get { return true; }
    }

    public int CountTotalWin
    {
        get { return countTotalWin; }
        set { countTotalWin = value; }
    }

    public int CountTotalWinKoushien
    {
        get { return countTotalWinKoushien; }
        set { countTotalWinKoushien = value; }
    }

    public int CountEntryKoushien
    {
        get { return countEntryKoushien; }
        set { countEntryKoushien = value; }
    }

    public int CountChampionship
    {
        get { return countChampionship; }
        set { countChampionship = value; }
    }

    public int CountProfessional
    {
        get { return countProfessional; }
        set { countProfessional = value; }
    }

    public int CountYearLoose
    {
        get { return countYearLoose; }
        set { countYearLoose = value; }
    }

    public int AssessProfessional
    {
        get { return assessProfessional; }
        set { assessProfessional = value; }
    }

    public int FirstVictoryYear
    {
        get { return firstVictoryYear; }
        set { firstVictoryYear = value; }
    }

    /// <summary>
    /// Exposes countOneYearWin under a different name.
    /// </summary>
    public int CountSummerYearWin
    {
        get { return countOneYearWin; }
        set { countOneYearWin = value; }
    }


    /// <summary>
    /// Builds a manager from a former pitcher, copying character, idea, humanity, names and school.
    /// Each skill is raised toward 40 by a captaincy bonus. Id is not copied and stays 0.
    /// </summary>
    public static Manager CreateManager(Pitcher player)
    {
        Manager manager = new Manager();
        manager.Character = player.Character;

        manager.Idea = player.Idea;
        manager.Humanity = player.Humanity;
        manager.NameFirst = player.NameFirst;
        manager.NameLast = player.NameLast;
        manager.SchoolBelong = player.SchoolBelong;

        // Bonus share of the gap to 40: 0.24 for CaptainInt 1, 0.12 for CaptainInt 2, 0 otherwise.
        float bonus = 0;
        if (player.CaptainInt == 1)
        {
            bonus = 0.24f;
        }
        else if (player.CaptainInt == 2)
        {
            bonus = 0.12f;
        }

        // Example: SkillBat 30 as captain gives (40 - 30) * 0.24 = 2.4, floored to 2, so 32. A
        // skill above 40 makes the gap negative: 45 gives -1.2, floored to -2, so 43.
        manager.skillBat = player.SkillBat + Mathf.FloorToInt((40 - player.SkillBat) * bonus);

        // Battery skill starts from the better of pitching and catching before the bonus.
        int bestBatterySkill = Mathf.Max(player.SkillPitching, player.SkillCacth);
        manager.SkillBattery = bestBatterySkill + Mathf.FloorToInt((40 - bestBatterySkill) * bonus);

        // Fielder skill starts from the best of the six position skills before the bonus.
        int bestFieldSkill = Mathf.Max(new int[] { player.Skill1B, player.Skill2B, player.Skill3B, player.SkillSS, player.SkillInField, player.SkillOutField });
        manager.SkillFielder = bestFieldSkill + Mathf.FloorToInt((40 - bestFieldSkill) * bonus);

        manager.skillRun = player.SkillRun + Mathf.FloorToInt((40 - player.SkillRun) * bonus);
        return manager;
    }
}

public class Person
{
    private int id = 0;
    private int humanity = 0;
    private int character = 0;
    private int idea = 0;
    private String nameFirst = null;
    private String nameLast = null;
    private School schoolBelong;

    public enum PersonCharacter { King, Scholar, Artist, Soldier }

    public int Humanity
    {
        get { return humanity; }
        set { humanity = value; }
    }

    public int Idea
    {
        get { return idea; }
        set { idea = value; }
    }
    public int Character
    {
        get { return character; }
        set { character = value; }
    }

    public School SchoolBelong
    {
        get { return schoolBelong; }
        set { schoolBelong = value; }
    }
    public String NameFirst
    {
        get { return nameFirst; }
        set { nameFirst = value; }
    }
    public String NameLast
    {
        get { return nameLast; }
        set { nameLast = value; }
    }
    public String NameFull
    {
        // Joins the names with no separator; a null part is treated as an empty string by string
        // concatenation.
        get { return nameFirst + nameLast; }
    }

    public String NameFullNamePlate
    {
        // Same as NameFull but with a space between the two parts.
        get { return nameFirst + " " + nameLast; }
    }
    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public virtual bool IsManager
    {
        get
        {
            return false;
        }
    }

    public string CharacterString()
    {
        String str = "";

        // Maps the raw integer, not PersonCharacter, to a label. Only 0, 1 and 2 have their own
        // labels; any other value, negatives included, gives "職人".
        if (character == 0)
        {
            str += "王様";
        }
        else if (character == 1)
        {
            str += "軍人";
        }
        else if (character == 2)
        {
            str += "学者";
        }
        else
        {
            str += "職人";
        }

        return str;
    }
}
