/*
 * Tests the training rules. Host-session tests plan or skip days and then read player stats back
 * from GameData. Other tests call TrainingStrategy's protected helpers directly through the Rules
 * subclass, on players made by NewPlayer with no scene loaded. These set GameData's manager first
 * where a rule needs one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingTests : TestBase
{
    /// <summary>Opens the shared rules of TrainingStrategy to the tests.</summary>
    private class Rules : TrainingStrategy
    {
        public Rules(int level, Category category)
        {
            this.level = level;
            this.category = category;
        }
        public override TrainingPlan TrainingPlanEnum => TrainingPlan.Special;
        public override void DoTraining(Player player, Person leader, TrainingResultLog log) => AfterTraining(player, leader, log);
        public Manager Leader(Person leader, Player player) => GetManager(leader, player);
        public int Target(Player player, int sence, int leaderSkill) => GetTargetValue(player, sence, leaderSkill);
        public float LevelRate(int skill) => GetLevelProbabRate(skill);
        public float CompatiRate(Manager manager, Player player) => GetLeadCompatiProbabRate(manager, player);
        public int Up(Player player) => GetUpWithMotivation(player);
        public void Center(Player player) => CenterCondition(player);
    }

    private static Pitcher NewPlayer(int id = 1, int character = 0)
    {
        // All limits are 100, and motivation and condition sit at 50. SlumpEscape changes
        // TrainingPosition to 1 to get a pitcher case.
        return new Pitcher { Id = id, Character = character, Toughness = 60, StrengthLimit = 100, ThrowPowLimit = 100, RunSpeedLimit = 100, Motivation = 50, Condition = 50, TrainingPosition = 4 };
    }

    [Fact]
    public void PlannedDayTrainsPlayersAtPlacesAndRestsTheOthers()
    {
        HostSession session = StartNewGame();
        // Option 1 on place index 3, then SetTrainingData 4 fixes the plan before the first
        // resting player is dragged there.
        session.Execute("select paneTrainPlaceRTfs[3]/SelectTraining 1");          // 坂道: ランニング
        session.Execute("click \"\" TrainingSceneScript SetTrainingData 4");
        session.Execute("drag Panel/ScrollRest/Viewport/Content/RawPlayer(Clone)#0 paneTrainPlaceRTfs[3]/ScrollTrain");
        // The runner is the only player whose TrainingDic holds training 1.
        Player runner = GameData.GetMyPlayers().Single(p => p.TrainingDic.ContainsKey(1));
        Player rester = GameData.GetMyPlayers().First(p => p != runner);
        int toughness = runner.Toughness, motivation = rester.Motivation;

        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        // Without a leader the game asks for confirmation before going on.
        session.Execute("click modalPanel ModalPanel OnBtnYes");                    // no leader: go on

        Assert.Equal(1, GameData.NowTurn);
        Assert.True(runner.Toughness > toughness);
        // A day of rest gives the untrained player exactly +10 motivation.
        Assert.Equal(motivation + 10, rester.Motivation);
        string screen = session.Screen();
        Assert.Contains("練習結果", screen);
        Assert.Contains("スタミナ+", screen);
        Assert.Contains("やる気+10", screen);
    }

    [Fact]
    public void NewTermBringsFirstYearsWithFreshIds()
    {
        HostSession session = StartNewGame();
        // The next advance moves to turn 7, the first day of week two, when the new term starts.
        GameData.NowTurn = 6;                                                        // the day before April week 2
        Assert.Equal(3, GameData.GetCaptain().GetGrade(1));
        int count = GameData.GetMyPlayers().Count, max = GameData.GetMyPlayers().Max(p => p.Id);

        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        session.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose");
        Assert.Contains("今日から新学期です。", session.Screen());
        session.Execute("click PaneEventMessage PaneEventMessageScript OnBtnNext");

        List<Player> fresh = GameData.GetMyPlayers().Where(p => p.Id > max).ToList();
        Assert.NotEmpty(fresh);
        Assert.Equal(count + fresh.Count, GameData.GetMyPlayers().Count);
        // The new players are in grade one of the current year, and their ids are all above the
        // old maximum.
        Assert.All(fresh, p => Assert.Equal(1, p.GetGrade(GameData.NowYear)));
        Assert.Equal(fresh.Count, fresh.Select(p => p.Id).Distinct().Count());
    }

    [Fact]
    public void WinterDrillTrainsEveryFitPlayerOnSaturdayOnly()
    {
        HostSession session = StartNewGame();
        // 173 = 24 × 7 + 5, the sixth day of its week, so this advance lands on the day the drill
        // runs.
        GameData.NowTurn = 173;                                                      // December, week 1, day 6
        GameData.GetMySchool().WinterTrainingId = 3;                                 // 身体＋打撃強化
        Player injured = GameData.GetMyPlayers()[0];
        injured.IsInjury = true;
        injured.InjurySpan = 5;
        Dictionary<int, int> strength = GameData.GetMyPlayers().ToDictionary(p => p.Id, p => p.Strength);

        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        Assert.Equal(174, GameData.NowTurn);
        Assert.Equal(strength[injured.Id], injured.Strength);
        // Every fit player gains exactly 1 strength, capped at the limit, while the injured player
        // gains nothing.
        Assert.All(GameData.GetMyPlayers().Skip(1), p => Assert.Equal(System.Math.Min(strength[p.Id] + 1, p.StrengthLimit), p.Strength));

        session.Execute("click PaneResult TrainingResult.PaneTrainResultScript OnBtnClose");
        strength = GameData.GetMyPlayers().ToDictionary(p => p.Id, p => p.Strength);
        // The next day, 175, is not a drill day, so strength stays the same.
        session.Execute("click \"\" TrainingSceneScript BtnNextClick 0");
        Assert.Equal(175, GameData.NowTurn);
        Assert.All(GameData.GetMyPlayers(), p => Assert.Equal(strength[p.Id], p.Strength));
    }

    [Fact]
    public void TargetsRatesAndLeaders()
    {
        var rules = new Rules(2, TrainingStrategy.Category.Batting);
        Pitcher player = NewPlayer(5, 0);
        Manager school = new Manager { Character = 2, Humanity = 5 };
        GameData.SetManager(school);

        // Sense 30 and leader skill 20 give a target of 50; matching GrowingCategory to the
        // category adds 20, giving 70.
        Assert.Equal(50, rules.Target(player, 30, 20));
        player.GrowingCategory = (int)TrainingStrategy.Category.Batting;
        Assert.Equal(70, rules.Target(player, 30, 20));

        // Best at level*10-4, lower away from it, never below a quarter.
        Assert.Equal(1.5f, rules.LevelRate(16), 3);
        Assert.Equal(1.0f, rules.LevelRate(6), 3);
        // Level 3 at skill 0 is far from its peak of 26, so the rate stops at the 0.25 floor.
        Assert.Equal(0.25f, new Rules(3, TrainingStrategy.Category.None).LevelRate(0), 3);

        // Manager one step above the player's character: best match.
        Assert.Equal(1.3f, rules.CompatiRate(new Manager { Character = 1, Humanity = 5 }, player), 3);

        player.Motivation = 35;
        // At motivation 35 a gain comes out as 2.
        Assert.Equal(2, rules.Up(player));

        // A captain leads as a manager with his bonus, himself too.
        Pitcher captain = NewPlayer(6);
        captain.CaptainInt = 1;
        captain.SkillBat = 20;
        // Captain skill 20 leads as 24, so the captain bonus is +4.
        Assert.Equal(24, rules.Leader(captain, captain).SkillBat);
    }

    [Fact]
    public void MotivationFollowsDrainAndLeader()
    {
        Pitcher player = NewPlayer(5, 0);
        GameData.SetManager(new Manager { Character = 3, Humanity = 0 });
        var log = new TrainingResultLog();

        new Bant().DoTraining(player, new Manager { Character = 1, Humanity = 8 }, log);   // -2 + (2*2 + 8/4)
        // Running total from 50: 50 − 2 + 6 = 54.
        Assert.Equal(54, player.Motivation);
        new Bant().DoTraining(player, null, log);                                           // no leader, himself: -2 + 1*2
        Assert.Equal(54, player.Motivation);
        new MachineBatting2().DoTraining(player, new Manager { Character = 3, Humanity = 0 }, log);   // +5 - 2*2
        Assert.Equal(55, player.Motivation);
        new FreeBatting().DoTraining(player, new Manager { Character = 3, Humanity = 0 }, log);       // +6 - 2*2
        Assert.Equal(57, player.Motivation);
        player.Motivation = 98;
        new Rest().DoTraining(player, null, log);
        // Rest would add 10, but motivation stops at 100.
        Assert.Equal(100, player.Motivation);
    }

    [Fact]
    public void ConditionCentresAndDrifts()
    {
        var rules = new Rules(1, TrainingStrategy.Category.None);
        Pitcher player = NewPlayer();
        player.Condition = 60;
        player.ConditionVelocity = 2;
        rules.Center(player);
        // Above the midpoint, velocity 2 moves condition by only 1; below it, velocity −1 leaves
        // 40 unchanged.
        Assert.Equal(61, player.Condition);
        player.Condition = 40;
        player.ConditionVelocity = -1;
        rules.Center(player);
        Assert.Equal(40, player.Condition);
    }

    [Fact]
    public void LimitsHold()
    {
        Pitcher player = NewPlayer();
        player.SkillBat = 45;
        // Each value starts out of range, so each assertion below shows one clamp: skills to
        // 0..40, strength to its limit, motivation to 100.
        player.SkillPickOff = -3;
        player.Strength = 130;
        player.Motivation = 120;
        player.Rusty = 20;

        new Rules(1, TrainingStrategy.Category.None).DoTraining(player, null, new TrainingResultLog());

        Assert.Equal(40, player.SkillBat);
        Assert.Equal(0, player.SkillPickOff);
        Assert.Equal(100, player.Strength);
        Assert.Equal(100, player.Motivation);
        Assert.Equal(18, player.Rusty);                  // training takes 2 of the rust off
    }

    [Fact]
    public void RestLosesSkillsAndRusts()
    {
        // Reseeding makes the forty rest days repeatable.
        Random.InitState(7);
        Pitcher player = NewPlayer();
        player.SkillBat = player.SkillCacth = player.Skill2B = player.SkillPitching = 10;
        for (int day = 0; day < 40; day++)
            new Rest().DoTraining(player, null, new TrainingResultLog());
        Assert.True(player.SkillBat + player.SkillCacth + player.Skill2B + player.SkillPitching < 40);
        // Toughness 60 limits rust to 30.
        Assert.InRange(player.Rusty, 1, 30);                   // at most half the toughness
    }

    [Fact]
    public void SlumpEscape()
    {
        Pitcher batter = NewPlayer(1);
        batter.Condition = 10;
        batter.ConditionVelocity = -2;
        Pitcher pitcher = NewPlayer(2);
        pitcher.TrainingPosition = 1;
        pitcher.Condition = 10;
        pitcher.ConditionVelocity = -1;
        // A low condition with negative velocity puts the batter in a slump and the pitcher in the
        // yips.
        Assert.True(batter.IsInSlump && !batter.IsYips && pitcher.IsYips);

        batter.PlayerRecord.CountHitTmp = 1;
        pitcher.PlayerRecord.ThrowIningTmp = 2;
        // One hit and two innings are below the thresholds, so nobody escapes.
        Assert.Empty(GameUtil.CheckEscapeSlump(new List<Player> { batter, pitcher }, true));

        batter.PlayerRecord.CountHitTmp = 2;
        pitcher.PlayerRecord.ThrowIningTmp = 3;
        GameUtil.CheckEscapeSlump(batter, true);
        GameUtil.CheckEscapeSlump(pitcher, false);
        // Two hits and three innings are enough; the batter's velocity is reset to 1.
        Assert.True(!batter.IsInSlump && batter.ConditionVelocity == 1 && !pitcher.IsYips);
        Assert.Equal(0, pitcher.PlayerRecord.ThrowIningTmp);      // a training's record counts once
    }

    [Fact]
    public void PitchesAreLearntToFitTheArmAngle()
    {
        List<SpecialBall> over = DataCreater.CreateSpecialBallGacha(Pitcher.ArmAngle.Over);
        // Over-arm gacha draws hold no Inside pitches, and under-arm draws hold no Slider pitches.
        Assert.DoesNotContain(over, b => b.CategoryEnum == SpecialBall.Category.Inside);
        Assert.DoesNotContain(DataCreater.CreateSpecialBallGacha(Pitcher.ArmAngle.Under), b => b.CategoryEnum == SpecialBall.Category.Slider);

        Pitcher pitcher = NewPlayer();
        pitcher.TrainingPosition = 1;
        pitcher.ArmAngleEnum = Pitcher.ArmAngle.Over;
        pitcher.SencePitch = 40;
        GameData.SetManager(new Manager { SkillBattery = 30 });
        var log = new TrainingResultLog();
        // The loop tries up to ten sessions until the log reports a new pitch; Single then checks
        // that exactly one pitch was learnt.
        for (int i = 0; i < 10 && !log.IsGetNewBall; i++)
            new SpecialSkillTraining().DoTraining(pitcher, null, log);

        SpecialBall ball = pitcher.SpecialBallList.Keys.Single();
        Assert.Contains(ball, over);
        // A newly learnt pitch starts at level 1.
        Assert.Equal(1, pitcher.SpecialBallList[ball]);
        Assert.Contains(ball.Name + "を覚えた", log.Log[pitcher]);
    }
}
