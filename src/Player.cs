using System;
using System.Collections.Generic;

/// <summary>
/// 選手
/// </summary>
public class Player : Person
{
    public enum Skill
    {
        Pinch = 1,
        Chance = 2,
        Adversity = 3,
        BigStage = 4,
        Eye,
        HideBall,
        Recover,
    }

    public enum BatterType
    {
        None = 0,
        NONE = None,
        Average = 1,
        MiddleHitter = 2,
        Slugger = 3,
    }

    public int EnterYear { get; set; }
    public int CaptainInt { get; set; }
    public int NowPosition { get; set; }
    public int PositionInGame { get; set; }
    public int TrainingPosition { get; set; }
    public Dictionary<int, int> TrainingDic { get; set; } = new Dictionary<int, int>();

    public int Height { get; set; }
    public int Width { get; set; }

    public int NowEnergy { get; set; }
    public int Motivation { get; set; }
    public int Condition { get; set; }
    public int ConditionVelocity { get; set; }
    public int Rusty { get; set; }
    public int GrowingCategory { get; set; }
    public int GrowingStartTurn { get; set; }
    public bool IsInjury { get; set; }
    public int InjurySpan { get; set; }
    public bool IsSabotage { get; set; }

    public int Toughness { get; set; }
    public int Strength { get; set; }
    public int StrengthLimit { get; set; }
    public int ThrowPow { get; set; }
    public int ThrowPowLimit { get; set; }
    public int RunSpeed { get; set; }
    public int RunSpeedLimit { get; set; }
    public int LegPow { get; set; }
    public int Wisdom { get; set; }

    public int SenceBatting { get; set; }
    public int SenceDefence { get; set; }
    public int SencePitch { get; set; }
    public int SenceRun { get; set; }

    public int SkillBat { get; set; }
    public int SkillLongHit { get; set; }
    public int SkillBant { get; set; }
    public int SkillRun { get; set; }
    public int SkillInField { get; set; }
    public int SkillOutField { get; set; }
    public int SkillPitchDefence { get; set; }
    public int SkillCacth { get; set; }
    public int Skill1B { get; set; }
    public int Skill2B { get; set; }
    public int Skill3B { get; set; }
    public int SkillSS { get; set; }

    public Dictionary<Skill, int> SpecialSkills { get; set; } = new Dictionary<Skill, int>();

    public int ChallangingBatHand { get; set; }
    public BatterType ChallangingBatterType { get; set; }

    public PlayerRecord PlayerRecord { get; set; } = new PlayerRecord();

    /// <summary>
    /// 練習中の守備位置の守備力
    /// </summary>
    public int TrainingPositionDefence
    {
        get { throw new NotImplementedException("issue #3"); }
        set { throw new NotImplementedException("issue #3"); }
    }

    /// <summary>
    /// 選球眼(特殊能力)
    /// </summary>
    public int Eye
    {
        get { throw new NotImplementedException("issue #3"); }
    }

    public int ToughnessWithRusty
    {
        get { throw new NotImplementedException("issue #3"); }
    }

    public bool IsInSlump
    {
        get { throw new NotImplementedException("issue #3"); }
    }

    public bool IsYips
    {
        get { throw new NotImplementedException("issue #3"); }
    }

    public BatterType GetBatterType()
    {
        throw new NotImplementedException("issue #3");
    }

    public int GetLongHit()
    {
        throw new NotImplementedException("issue #3");
    }

    public int GetSpecialSkillValue(Skill skill)
    {
        throw new NotImplementedException("issue #3");
    }

    public int GetGrade(int nowYear)
    {
        throw new NotImplementedException("issue #3");
    }

    public bool IsStudent(int nowYear)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string Ability40ToStr(int ability)
    {
        throw new NotImplementedException("issue #3");
    }
}
