using System;

/// <summary>
/// 練習の基底クラス
/// </summary>
public abstract class TrainingStrategy
{
    public enum Category
    {
        None = 0,
        Batting,
        Fielding,
        Throwing,
        Physical,
        All,
    }

    public enum LeaderSkill
    {
        Batting,
        Fielding,
        Battery,
        Running,
        Character,
    }

    public enum TrainingPlan
    {
        Special,
        Rest,
        CatchBall,
        Pepper,
        TeeBatting,
        Swing,
        Bant,
        FreeBatting,
        FreeBatting3,
        FreeBattingLarge,
        MachineBatting,
        MachineBatting2,
        MachineBatting3,
        MachineBattingLarge,
        Knock,
        KnockLarge,
        KnockInfield,
        KnockOutfield,
        KnockTennis,
        CaseKnock,
        CaseKnockInfield,
        CaseKnockLarge,
        Pitching,
        PitchingBreakingBall,
        ShadowPitching,
        PickOff,
        PickOff1,
        Running,
        Sprint,
        BaseRunning,
        Muscle,
        InnerGame,
        InnerGameLarge,
        Meeting,
        Mental,
    }

    // The heaviest drills (Pitching, BASE_ENERGY_DRAIN + 20) drain the 23 that CheckTrainEnergyDay
    // reserves.
    public const int BASE_ENERGY_DRAIN = 3;
    // Growth rolls are Random.Range(1, TARGET_BASE_MAX), 1 to 99, against targets such as Mental's 80.
    public const int TARGET_BASE_MAX = 100;

    protected string name;
    protected string explain;
    protected int level;
    protected Category category;
    protected LeaderSkill leaderSkill;
    protected int baseEnergyDrain;
    protected int baseMotivateDrain;

    public TrainingStrategy()
    {
    }

    public string Name
    {
        get { return name; }
    }

    public string Explain
    {
        get { return explain; }
    }

    public int Level
    {
        get { return level; }
    }

    public int BaseEnergyDrain
    {
        get { return baseEnergyDrain; }
    }

    public int BaseMotivateDrain
    {
        get { return baseMotivateDrain; }
    }

    public LeaderSkill LeaderSkillEnum
    {
        get { return leaderSkill; }
    }

    public abstract TrainingPlan TrainingPlanEnum { get; }

    public abstract void DoTraining(Player player, Person leader, TrainingResultLog log);

    public static string CategoryToString(Category category)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string LeaderSkillToString(LeaderSkill leaderSkill)
    {
        throw new NotImplementedException("issue #3");
    }

    protected Manager GetManager(Person leader, Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected virtual int GetTargetValue(Player player, int sence, int leaderskill)
    {
        throw new NotImplementedException("issue #3");
    }

    protected int GetLeadCompatiEffect(Manager manager, Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected float GetLeadCompatiProbabRate(Manager manager, Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected int GetLeadPhisicalRev(Manager manager, Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected float GetLevelProbabRate(int skill)
    {
        throw new NotImplementedException("issue #3");
    }

    protected int GetUpWithMotivation(Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected virtual void GrowExtraPhisical(Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected void CenterCondition(Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected void ChangeConditionVelosity(Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected void AdjustMinMax(Player player)
    {
        throw new NotImplementedException("issue #3");
    }

    protected void AfterTraining(Player player, Person leader, TrainingResultLog log)
    {
        throw new NotImplementedException("issue #3");
    }
}
