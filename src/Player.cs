/*
 * Holds one player's abilities, growth limits, training and health state, batter type, special
 * skills and record, with derived values computed on read. Current energy is clamped on every set
 * to between 0 and toughness minus rust, and that cap is at least 1. Grade follows from the entry
 * year. Defence is read or written through a position number from 1 to 9, where 7 and above, or
 * any other number, share the outfield skill. Ability40ToStr turns a value on the 40-point scale
 * into the letter rank shown in the player dialog.
 */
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
        /// <summary>
        /// Unnumbered members continue from 4, so Eye is 5, HideBall 6 and Recover 7.
        /// </summary>
        Eye,
        HideBall,
        Recover,
    }

    public enum BatterType
    {
        None = 0,
        /// <summary>
        /// NONE is an alias with the same value, 0, as None.
        /// </summary>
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

    private int nowEnergy;

    /// <summary>
    /// 今の体力（0～鈍りを引いた体力）
    /// </summary>
    public int NowEnergy
    {
        get { return nowEnergy; }
        // For example, Toughness 30 and Rusty 5 cap energy at 25, so setting 40 stores 25 and
        // setting −3 stores 0. Changing Toughness or Rusty later does not re-clamp the stored
        // value.
        set { nowEnergy = Math.Min(Math.Max(value, 0), ToughnessWithRusty); }
    }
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

    /// <summary>
    /// A missing key means 0; Pitcher.SetSpecialSkill removes keys that are set to 0.
    /// </summary>
    public Dictionary<Skill, int> SpecialSkills { get; set; } = new Dictionary<Skill, int>();

    public int ChallangingBatHand { get; set; }
    public BatterType ChallangingBatterType { get; set; }

    public PlayerRecord PlayerRecord { get; set; } = new PlayerRecord();

    // 打者タイプ（Pitcher.SetBatterType で変える）
    protected BatterType batterType;

    /// <summary>
    /// 練習中の守備位置の守備力
    /// </summary>
    public int TrainingPositionDefence
    {
        // Both accessors go through the position switches below, so TrainingPosition 7, 8, 9 and 0
        // all read and write SkillOutField.
        get { return GetPositionDefence(TrainingPosition); }
        set { SetPositionDefence(TrainingPosition, value); }
    }

    /// <summary>
    /// 選球眼(特殊能力)
    /// </summary>
    public int Eye
    {
        get { return GetSpecialSkillValue(Skill.Eye); }
    }

    /// <summary>
    /// 休養による鈍りを引いた体力（体力の最大値）
    /// </summary>
    public int ToughnessWithRusty
    {
        // Never below 1, so the energy cap stays positive even when rust exceeds toughness.
        get { return Math.Max(Toughness - Rusty, 1); }
    }

    /// <summary>
    /// 調子が25を切るとスランプ
    /// </summary>
    public bool IsInSlump
    {
        get { return Condition < 25; }
    }

    /// <summary>
    /// 投手のスランプ（イップス）
    /// </summary>
    public bool IsYips
    {
        // Training position 1 is pitcher.
        get { return IsInSlump && TrainingPosition == 1; }
    }

    public BatterType GetBatterType()
    {
        return batterType;
    }

    /// <summary>
    /// 長打力：長打技術＋筋力の半分、スラッガーは＋5、アベレージは－5
    /// </summary>
    public int GetLongHit()
    {
        int typeBonus = batterType == BatterType.Slugger ? 5 : batterType == BatterType.Average ? -5 : 0;
        // For example, SkillLongHit 20 and Strength 15 give 20 + 7 + 5 = 32 for a Slugger; halving
        // the strength truncates.
        return SkillLongHit + Strength / 2 + typeBonus;
    }

    public int GetSpecialSkillValue(Skill skill)
    {
        int value;
        return SpecialSkills.TryGetValue(skill, out value) ? value : 0;
    }

    public int GetGrade(int nowYear)
    {
        // For example, NowYear 5 and EnterYear 4 give grade 2; entering in the current year gives
        // 1.
        return nowYear - EnterYear + 1;
    }

    /// <summary>
    /// 在部中か（3年生は卒業式（夏の引退）まで）
    /// </summary>
    public bool IsStudent(int nowYear)
    {
        int grade = GetGrade(nowYear);
        // The graduated flag always comes from the own school, even when this is called for other
        // schools' players.
        return grade >= 1 && (grade < 3 || (grade == 3 && !GameData.GetMySchool().IsGraduated));
    }

    /// <summary>
    /// 40点満点の能力をランク（S～F、それ未満はG）に
    /// </summary>
    public static string Ability40ToStr(int ability)
    {
        string[] ranks = { "G", "F", "E", "D", "C", "B", "A", "S" };
        // The value divided by 5 picks the rank: 23 gives 4 (C), 35 or more gives 7 (S), and
        // negatives are raised to 0 (G).
        return ranks[Math.Min(Math.Max(ability, 0) / 5, 7)];
    }

    /// <summary>
    /// 守備位置（1投～9右）の守備力。外野は3か所共通
    /// </summary>
    protected int GetPositionDefence(int position)
    {
        switch (position)
        {
            case 1: return SkillPitchDefence;
            case 2: return SkillCacth;
            case 3: return Skill1B;
            case 4: return Skill2B;
            case 5: return Skill3B;
            case 6: return SkillSS;
            default: return SkillOutField;
        }
    }

    private void SetPositionDefence(int position, int value)
    {
        switch (position)
        {
            case 1: SkillPitchDefence = value; break;
            case 2: SkillCacth = value; break;
            case 3: Skill1B = value; break;
            case 4: Skill2B = value; break;
            case 5: Skill3B = value; break;
            case 6: SkillSS = value; break;
            // Must mirror GetPositionDefence so that a write lands on the skill a read returns.
            default: SkillOutField = value; break;
        }
    }
}
