/*
 * Generates random players for a school. InitPlayerList builds either a new game's second- and
 * third-year roster or a year's new students. CreatePlayers adds students whose ids follow the
 * current team's highest id. Both go through CreatePlayer, which rolls the name, body, abilities,
 * batting style and arm style. The special-ball gacha is a list per arm angle in which each ball
 * appears as many times as its Rate, so a uniform pick favours a high Rate. Integer
 * UnityEngine.Random.Range excludes its upper bound.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 選手・変化球データの生成
/// </summary>
public static class DataCreater
{
    private static readonly string[] FAMILY_NAMES = { "佐藤", "鈴木", "高橋", "田中", "伊藤", "渡辺", "山本", "中村", "小林", "加藤",
        "吉田", "山田", "佐々木", "山口", "松本", "井上", "木村", "林", "清水", "斎藤" };
    private static readonly string[] GIVEN_NAMES = { "翔太", "大輝", "拓也", "健太", "亮", "直樹", "優斗", "蓮", "悠真", "陽介",
        "大地", "海斗", "隼人", "颯太", "誠", "圭介", "航", "光", "一輝", "慎吾" };

    /// <summary>
    /// 入部する生徒を作る。isNewGameなら2・3年生（新入生は4月第2週の新学期に入る。守備位置は1～9がそろい、
    /// オーダー・ベンチ・主将・副主将も決める）、そうでなければ新入生。人気（新入生は今か夏の人気）と監督のプロ輩出の評判で素質が上がる
    /// </summary>
    public static List<Player> InitPlayerList(School school, bool isNewGame, Manager manager, Dictionary<Pitcher.ArmAngle, List<SpecialBall>> ballGacha, int startId, int nowYear)
    {
        List<Player> players = new List<Player>();
        int id = startId;
        // A new game makes grade 3 and then grade 2; otherwise only grade 1 is made. Ids run on
        // from startId across both grades.
        for (int grade = isNewGame ? 3 : 1; grade >= (isNewGame ? 2 : 1); grade--)
        {
            // Range(5, 9) gives 5 to 8 students per grade, plus a quarter of Popular; for example,
            // Popular 10 adds 2, giving 7 to 10.
            int count = UnityEngine.Random.Range(5, 9) + school.Popular / 4;
            for (int i = 0; i < count; i++)
            {
                // New students take the summer popularity half the time; a new game always uses
                // the current popularity.
                int popular = !isNewGame && UnityEngine.Random.Range(0, 2) == 0 ? school.PopularSummer : school.Popular;
                // The manager's reputation adds at most 5: AssessProfessional 15 is capped at 10
                // and halved, so Popular 10 gives a talent of 15.
                int talent = popular + Math.Min(manager.AssessProfessional, 10) / 2;
                // 先に作る9人で守備位置1～9がそろう
                int position = players.Count < 9 ? players.Count + 1 : UnityEngine.Random.Range(1, 10);
                Pitcher player = CreatePlayer(school, id++, nowYear - grade + 1, grade, talent, position, ballGacha, players);
                player.NowPosition = -1;
                players.Add(player);
            }
        }

        if (isNewGame)
        {
            // 守備位置ごとに最初の選手がスタメン、ほかは18人までベンチ
            int registered = 0;
            foreach (Player player in players)
            {
                // Players are checked in creation order, and the first nine were dealt positions 1
                // to 9, so those nine become the starters.
                if (!players.Exists(p => p.NowPosition == player.TrainingPosition))
                {
                    player.NowPosition = player.TrainingPosition;
                    registered++;
                }
            }
            foreach (Player player in players)
            {
                // Bench places go in the same order until 18 players are registered, starters
                // included; anyone after that stays at -1.
                if (player.NowPosition < 0 && registered < 18)
                {
                    player.NowPosition = 0;
                    registered++;
                }
            }
            // 人間性と技術を兼ね備えた3年生が主将、次点が副主将
            List<Player> seniors = players.FindAll(p => p.GetGrade(nowYear) == 3);
            seniors.Sort((a, b) => GetCaptainScore(b) - GetCaptainScore(a));
            // When Popular is not negative, a new game creates at least five third-years, so both
            // indexes exist.
            seniors[0].CaptainInt = 1;
            seniors[1].CaptainInt = 2;
        }
        return players;
    }

    /// <summary>
    /// 今いる選手の続きのIDで、いずれかの学年の生徒をcount人作る（ベンチ入り）
    /// </summary>
    public static List<Player> CreatePlayers(School school, int count)
    {
        // Starts at 0, so with no current players the first new id is 1.
        int id = 0;
        foreach (Player player in GameData.GetMyPlayers())
        {
            id = Math.Max(id, player.Id);
        }
        Dictionary<Pitcher.ArmAngle, List<SpecialBall>> ballGacha = CreateSpecialBallGacha();
        List<Player> players = new List<Player>();
        for (int i = 0; i < count; i++)
        {
            // Grade is 1 to 3, and EnterYear is NowYear - grade + 1, so a third-year entered in
            // NowYear - 2.
            int grade = UnityEngine.Random.Range(1, 4);
            // The id is bumped before use, and the list being built is passed in so that names are
            // not repeated within it.
            players.Add(CreatePlayer(school, ++id, GameData.NowYear - grade + 1, grade, school.Popular, UnityEngine.Random.Range(1, 10), ballGacha, players));
        }
        return players;
    }

    /// <summary>
    /// 腕の角度ごとの変化球ガチャ
    /// </summary>
    public static Dictionary<Pitcher.ArmAngle, List<SpecialBall>> CreateSpecialBallGacha()
    {
        Dictionary<Pitcher.ArmAngle, List<SpecialBall>> gacha = new Dictionary<Pitcher.ArmAngle, List<SpecialBall>>();
        foreach (Pitcher.ArmAngle armAngle in Enum.GetValues(typeof(Pitcher.ArmAngle)))
        {
            gacha[armAngle] = CreateSpecialBallGacha(armAngle);
        }
        return gacha;
    }

    /// <summary>
    /// その腕の角度で投げられる変化球を、出やすさの数だけ入れたガチャ
    /// （上から：縦の変化・カーブ系、横から：スライダー・シュート系、下から：シュート・落ちる球・カーブ系）
    /// </summary>
    public static List<SpecialBall> CreateSpecialBallGacha(Pitcher.ArmAngle armAngle)
    {
        List<SpecialBall> gacha = new List<SpecialBall>();
        foreach (SpecialBall ball in GameData.GetAllSpecialBalls().Values)
        {
            bool isFit;
            switch (ball.CategoryEnum)
            {
                case SpecialBall.Category.Breaking:
                case SpecialBall.Category.Fall:
                    // Breaking and Fall balls are left out for Side, Slider balls for Under and
                    // Inside balls for Over; other categories fit every angle.
                    isFit = armAngle != Pitcher.ArmAngle.Side;
                    break;
                case SpecialBall.Category.Slider:
                    isFit = armAngle != Pitcher.ArmAngle.Under;
                    break;
                case SpecialBall.Category.Inside:
                    isFit = armAngle != Pitcher.ArmAngle.Over;
                    break;
                default:
                    isFit = true;
                    break;
            }
            // A ball with Rate 3 is added three times; a Rate of 0 or less adds nothing.
            for (int i = 0; isFit && i < ball.Rate; i++)
            {
                gacha.Add(ball);
            }
        }
        return gacha;
    }

    /// <summary>
    /// 腕の角度による球速補正（キロ）。上からほど速く、下からほど遅い
    /// </summary>
    public static int CreateArmAngleEffect(Pitcher.ArmAngle armAngle)
    {
        // An enum's GetHashCode is its underlying value, so (value - 3) × 3 sets the base speed
        // change, and -2 to +2 of noise is added. An angle whose value is 3 gets -2 to +2.
        return (armAngle.GetHashCode() - 3) * 3 + UnityEngine.Random.Range(-2, 3);
    }

    private static Pitcher CreatePlayer(School school, int id, int enterYear, int grade, int talent, int position, Dictionary<Pitcher.ArmAngle, List<SpecialBall>> ballGacha, List<Player> created)
    {
        Pitcher player = new Pitcher();
        player.Id = id;
        // 部内で同姓同名にならないように選び直す
        do
        {
            player.NameFirst = FAMILY_NAMES[UnityEngine.Random.Range(0, FAMILY_NAMES.Length)];
            player.NameLast = GIVEN_NAMES[UnityEngine.Random.Range(0, GIVEN_NAMES.Length)];
        } while (created.Exists(p => p.NameFull == player.NameFull) || GameData.GetMyPlayers().Exists(p => p.NameFull == player.NameFull));
        player.SchoolBelong = school;
        player.EnterYear = enterYear;
        player.Character = UnityEngine.Random.Range(0, 4);
        player.Humanity = UnityEngine.Random.Range(1, 8);
        player.Idea = UnityEngine.Random.Range(1, 9);
        player.TrainingPosition = position;
        // Two rolls of 0 to 15 give 160 to 190, most often near the middle.
        player.Height = 160 + UnityEngine.Random.Range(0, 16) + UnityEngine.Random.Range(0, 16);
        // Three times in four the width is 1; otherwise it is 0 or 2 with equal chance, so Width -
        // 1 is -1, 0 or +1.
        player.Width = UnityEngine.Random.Range(0, 4) == 0 ? UnityEngine.Random.Range(0, 2) * 2 : 1;

        player.SenceBatting = RollSence(talent);
        player.SenceDefence = RollSence(talent);
        player.SencePitch = RollSence(talent);
        player.SenceRun = RollSence(talent);

        // 身体能力は学年ごとに伸びている。痩せは筋力の上限が低く走力の上限が高い、太めはその逆
        player.StrengthLimit = Math.Min(120, 80 + UnityEngine.Random.Range(0, 31) + (player.Width - 1) * 6);
        player.ThrowPowLimit = Math.Min(120, 80 + UnityEngine.Random.Range(0, 31));
        player.RunSpeedLimit = Math.Min(120, 80 + UnityEngine.Random.Range(0, 31) - (player.Width - 1) * 6);
        player.Toughness = 30 + UnityEngine.Random.Range(0, 21) + grade * 8;
        // The base is 20 to 40, plus talent, plus 5 per grade, clipped to the cap; for example,
        // talent 15 in grade 3 gives 50 to 70 before clipping.
        player.Strength = Math.Min(player.StrengthLimit, 20 + UnityEngine.Random.Range(0, 21) + talent + grade * 5);
        player.ThrowPow = Math.Min(player.ThrowPowLimit, 20 + UnityEngine.Random.Range(0, 21) + talent + grade * 5);
        player.RunSpeed = Math.Min(player.RunSpeedLimit, 20 + UnityEngine.Random.Range(0, 21) + talent + grade * 5);
        player.LegPow = 20 + UnityEngine.Random.Range(0, 21) + grade * 5;

        // 技術はセンスと学年から（守っている位置は高め）
        player.SkillBat = RollSkill(player.SenceBatting, grade);
        player.SkillLongHit = RollSkill(player.SenceBatting, grade);
        player.SkillBant = RollSkill(player.SenceBatting, grade);
        player.SkillRun = RollSkill(player.SenceRun, grade);
        player.SkillInField = RollSkill(player.SenceDefence, grade);
        player.SkillOutField = RollSkill(player.SenceDefence, grade);
        player.SkillPitchDefence = RollSkill(player.SenceDefence, grade);
        player.SkillCacth = RollSkill(player.SenceDefence, grade);
        player.Skill1B = RollSkill(player.SenceDefence, grade);
        player.Skill2B = RollSkill(player.SenceDefence, grade);
        player.Skill3B = RollSkill(player.SenceDefence, grade);
        player.SkillSS = RollSkill(player.SenceDefence, grade);
        player.TrainingPositionDefence += 3 + grade * 2;
        // Position 1 adds 3 plus 2 per grade to pitching, for example 9 for a third-year; position
        // 2 gets 3 extra Lead below.
        player.SkillPitching = RollSkill(player.SencePitch, grade) + (position == 1 ? 3 + grade * 2 : 0);
        player.SkillPickOff = RollSkill(player.SencePitch, grade) / 2;
        player.Wisdom = RollSkill(20, grade);
        player.Lead = RollSkill(player.Idea * 3, grade) + (position == 2 ? 3 : 0);

        // The first roll gives 0 on 13 of 20 results; otherwise a second roll gives 1 on 18 of 20,
        // else 2. That makes about 65%, 31.5% and 3.5%.
        player.BatHand = UnityEngine.Random.Range(0, 20) < 13 ? 0 : UnityEngine.Random.Range(0, 20) < 18 ? 1 : 2;
        player.SetBatterType((Player.BatterType)Enum.ToObject(typeof(Player.BatterType), UnityEngine.Random.Range(1, 4)));
        int angle = UnityEngine.Random.Range(0, 20);
        // A roll of 0 to 6 is Over, 7 to 14 is Quarter3, 15 to 17 is Side, and 18 or 19 is Under.
        player.ArmAngleEnum = angle < 7 ? Pitcher.ArmAngle.Over : angle < 15 ? Pitcher.ArmAngle.Quarter3 : angle < 18 ? Pitcher.ArmAngle.Side : Pitcher.ArmAngle.Under;
        player.SetNowArmAngleEffect(CreateArmAngleEffect(player.ArmAngleEnum), false);
        // 投手は腕の角度に合う変化球を1～2球種（同じ系統は2つまで）
        if (position == 1)
        {
            List<SpecialBall> gacha = ballGacha[player.ArmAngleEnum];
            // One or two draws are made. A draw that repeats a ball, or that would add a third
            // ball of its category, is skipped, so the pitcher can end with fewer balls than
            // draws.
            for (int i = UnityEngine.Random.Range(1, 3); i > 0; i--)
            {
                SpecialBall ball = gacha[UnityEngine.Random.Range(0, gacha.Count)];
                if (!player.SpecialBallList.ContainsKey(ball) && player.CountSpecialBallByCategory(ball.CategoryEnum) < 2)
                {
                    player.SpecialBallList.Add(ball, UnityEngine.Random.Range(1, 3));
                }
            }
        }
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            player.SetSpecialSkill(Player.Skill.Recover, UnityEngine.Random.Range(0, 2) * 2 - 1);
        }

        player.Motivation = 50 + UnityEngine.Random.Range(0, 21);
        player.Condition = 40 + UnityEngine.Random.Range(0, 21);
        player.ConditionVelocity = UnityEngine.Random.Range(-1, 2);
        player.NowEnergy = player.ToughnessWithRusty;
        return player;
    }

    private static int RollSence(int talent)
    {
        // 10 to 25, plus 0 to (4 + 2 × talent); talent 15 gives 10 to 59.
        return 10 + UnityEngine.Random.Range(0, 16) + UnityEngine.Random.Range(0, 5 + talent * 2);
    }

    private static int RollSkill(int sence, int grade)
    {
        // 0 to sence / 4, plus 2 to 5 for each grade past the first; sence 40 in grade 3 gives 4
        // to 20.
        return UnityEngine.Random.Range(0, sence / 4 + 1) + (grade - 1) * UnityEngine.Random.Range(2, 6);
    }

    private static int GetCaptainScore(Player player)
    {
        // The cast holds for InitPlayerList's roster, since CreatePlayer only makes Pitcher
        // objects. Humanity 6 with a best skill of 12 scores 42.
        return player.Humanity * 5 + Mathf.Max(player.SkillBat, ((Pitcher)player).SkillPitching, player.SkillInField, player.SkillOutField);
    }
}
