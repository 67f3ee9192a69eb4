/*
 * Base for one training menu: each subclass sets name, level, category, leader skill and the two
 * drains in its constructor and implements DoTraining to change a Player. The protected helpers
 * supply the parts of that. GetManager turns the leader, or the player when there is none, into a
 * Manager. GetTargetValue and the rate methods build a growth chance that is compared with a
 * random roll of 1 to 99, and GetUpWithMotivation sets the size of the gain. WinterClub,
 * WinterKnock and WinterMuscle end by calling AfterTraining, whose AdjustMinMax clamps every stat,
 * so gains made just before can be cut back to their caps.
 */
using System;
using UnityEngine;

/// <summary>
/// 練習の基底クラス
/// </summary>
public abstract class TrainingStrategy
{
    /// <summary>
    /// GetTargetValue compares player.GrowingCategory with category.GetHashCode(), which for this
    /// enum is its integer value (Batting 1 through All 5); None (0) never matches, because
    /// GrowingCategory must be above 0.
    /// </summary>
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

    // 一番重い練習（投球：BASE_ENERGY_DRAIN + 20）でCheckTrainEnergyDayが残す23を使い切る
    public const int BASE_ENERGY_DRAIN = 3;
    // 成長判定は Random.Range(1, TARGET_BASE_MAX)（1～99）と目標値を比べる
    public const int TARGET_BASE_MAX = 100;
    // 技術（ミート・守備・投球など）と身体能力（体力・脚力）の上限
    protected const int SKILL_MAX = 40;
    /// <summary>
    /// AdjustMinMax caps Toughness (with a minimum of 1) and LegPow at this value, while Strength,
    /// ThrowPow and RunSpeed use each player's own limit.
    /// </summary>
    protected const int PHISICAL_MAX = 120;

    protected string name;
    protected string explain;
    protected int level;
    protected Category category;
    protected LeaderSkill leaderSkill;
    /// <summary>
    /// The subclasses shown set level * 10 + BASE_ENERGY_DRAIN, so level 2 gives 23 and level 3
    /// gives 33, taken from NowEnergy once per DoTraining.
    /// </summary>
    protected int baseEnergyDrain;
    /// <summary>
    /// Subtracted from Motivation before the leader effect is added in the same step.
    /// </summary>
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
        switch (category)
        {
            case Category.Batting:
                return "打撃";
            case Category.Fielding:
                return "守備";
            case Category.Throwing:
                return "投球";
            case Category.Physical:
                return "身体能力";
            case Category.All:
                return "総合力";
            default:
                return "なし";
        }
    }

    public static string LeaderSkillToString(LeaderSkill leaderSkill)
    {
        // LeaderSkill.Character has no case of its own and falls to the default label, as does any
        // undefined value.
        switch (leaderSkill)
        {
            case LeaderSkill.Batting:
                return "打撃技術";
            case LeaderSkill.Fielding:
                return "守備技術";
            case LeaderSkill.Battery:
                return "バッテリー技術";
            case LeaderSkill.Running:
                return "走塁技術";
            default:
                return "性格";
        }
    }

    /// <summary>
    /// 練習リーダー（監督はそのまま、主将・副主将は監督としての能力に直す）。リーダーなしならば選手本人の自主トレ
    /// </summary>
    protected Manager GetManager(Person leader, Player player)
    {
        // A leader that is not a Manager, or the player when leader is null, is cast to Pitcher,
        // so it must be a Pitcher instance or the cast throws.
        if (leader is Manager)
        {
            return (Manager)leader;
        }
        return Manager.CreateManager((Pitcher)(leader ?? player));
    }

    /// <summary>
    /// 成長判定の目標値：センス＋リーダーの技術。この練習の系統で急成長中なら＋20
    /// </summary>
    protected virtual int GetTargetValue(Player player, int sence, int leaderskill)
    {
        int target = sence + leaderskill;
        // Example: sence 30 and leaderskill 15 give 45; if GrowingCategory equals this category's
        // value or All (5), the target becomes 65.
        if (player.GrowingCategory > 0 && (player.GrowingCategory == category.GetHashCode() || player.GrowingCategory == Category.All.GetHashCode()))
        {
            target += 20;
        }
        return target;
    }

    /// <summary>
    /// リーダーとの相性（-2～2）と人間性によるやる気の増減
    /// </summary>
    protected int GetLeadCompatiEffect(Manager manager, Player player)
    {
        // Integer division drops the remainder of Humanity: matching 1 and Humanity 10 give 2 + 2
        // = 4.
        return GameCalculateUtil.GetLeadMatching(manager, player) * 2 + manager.Humanity / 4;
    }

    /// <summary>
    /// リーダーとの相性と人間性による成長確率の倍率（0.8～1.4程度）
    /// </summary>
    protected float GetLeadCompatiProbabRate(Manager manager, Player player)
    {
        // Example: matching -2 and Humanity 10 give 1 - 0.2 + 0.2 = 1.0, leaving the chance
        // unchanged.
        return 1f + GameCalculateUtil.GetLeadMatching(manager, player) * 0.1f + manager.Humanity * 0.02f;
    }

    /// <summary>
    /// リーダーとの相性と人間性による身体能力の伸びの補正
    /// </summary>
    protected int GetLeadPhisicalRev(Manager manager, Player player)
    {
        return GameCalculateUtil.GetLeadMatching(manager, player) + manager.Humanity / 4;
    }

    /// <summary>
    /// 練習レベルに合った技術値（Lv1:6、Lv2:16、Lv3:26）で1.5倍、離れるほど下がり最低0.25倍
    /// </summary>
    protected float GetLevelProbabRate(int skill)
    {
        // Example at level 2: the peak is 16, so skill 26 gives diff 10 and a rate of 1.0; any
        // diff of 25 or more hits the 0.25 floor.
        int diff = Mathf.Abs(skill - (level * 10 - 4));
        return Math.Max(1.5f - diff * 0.05f, 0.25f);
    }

    /// <summary>
    /// 伸びる量：やる気0～34で1、35～69で2、70以上で3
    /// </summary>
    protected int GetUpWithMotivation(Player player)
    {
        // Negative motivation counts as 0, giving a gain of 1; 100 gives 100 / 35 + 1 = 3.
        return Mathf.Max(player.Motivation, 0) / 35 + 1;
    }

    /// <summary>
    /// ランダムで成長する身体能力（練習ごとに上書き）
    /// </summary>
    protected virtual void GrowExtraPhisical(Player player)
    {
    }

    /// <summary>
    /// 調子の波を進め、50に1戻す
    /// </summary>
    protected void CenterCondition(Player player)
    {
        // No clamp is applied here; AdjustMinMax does it later. Example: condition 47 with
        // velocity +2 becomes 49 and is then pulled to 50.
        player.Condition += player.ConditionVelocity;
        if (player.Condition > 50)
        {
            player.Condition -= 1;
        }
        else if (player.Condition < 50)
        {
            player.Condition += 1;
        }
    }

    /// <summary>
    /// 調子の波（-3～3）を変え、その分調子を動かす（50には戻さない）
    /// </summary>
    protected void ChangeConditionVelosity(Player player)
    {
        // Random.Range with ints excludes the maximum, so the step is -2 to 2 before the velocity
        // is clamped.
        player.ConditionVelocity = Mathf.Clamp(player.ConditionVelocity + UnityEngine.Random.Range(-2, 3), -3, 3);
        player.Condition = Mathf.Clamp(player.Condition + player.ConditionVelocity, 0, 100);
    }

    /// <summary>
    /// 能力の上限・下限（鈍りは体力の半分まで、体力は鈍りを引いた最大値まで、身体能力は各上限まで、技術は0～40）
    /// </summary>
    protected void AdjustMinMax(Player player)
    {
        // Toughness must be settled first, because Rusty's cap is half of it.
        player.Toughness = Mathf.Clamp(player.Toughness, 1, PHISICAL_MAX);
        player.Rusty = Mathf.Clamp(player.Rusty, 0, player.Toughness / 2);
        // This line comes after the Rusty clamp so that the reassignment sees the final Rusty.
        player.NowEnergy = player.NowEnergy;    // 鈍りで減った最大値に収める
        player.Motivation = Mathf.Clamp(player.Motivation, 0, 100);
        player.Condition = Mathf.Clamp(player.Condition, 0, 100);
        player.Strength = Mathf.Clamp(player.Strength, 0, player.StrengthLimit);
        player.ThrowPow = Mathf.Clamp(player.ThrowPow, 0, player.ThrowPowLimit);
        player.RunSpeed = Mathf.Clamp(player.RunSpeed, 0, player.RunSpeedLimit);
        player.LegPow = Mathf.Clamp(player.LegPow, 0, PHISICAL_MAX);
        player.SkillBat = Mathf.Clamp(player.SkillBat, 0, SKILL_MAX);
        player.SkillLongHit = Mathf.Clamp(player.SkillLongHit, 0, SKILL_MAX);
        player.SkillBant = Mathf.Clamp(player.SkillBant, 0, SKILL_MAX);
        player.SkillRun = Mathf.Clamp(player.SkillRun, 0, SKILL_MAX);
        player.SkillInField = Mathf.Clamp(player.SkillInField, 0, SKILL_MAX);
        player.SkillOutField = Mathf.Clamp(player.SkillOutField, 0, SKILL_MAX);
        player.SkillPitchDefence = Mathf.Clamp(player.SkillPitchDefence, 0, SKILL_MAX);
        player.SkillCacth = Mathf.Clamp(player.SkillCacth, 0, SKILL_MAX);
        player.Skill1B = Mathf.Clamp(player.Skill1B, 0, SKILL_MAX);
        player.Skill2B = Mathf.Clamp(player.Skill2B, 0, SKILL_MAX);
        player.Skill3B = Mathf.Clamp(player.Skill3B, 0, SKILL_MAX);
        player.SkillSS = Mathf.Clamp(player.SkillSS, 0, SKILL_MAX);
        player.Wisdom = Mathf.Clamp(player.Wisdom, 0, SKILL_MAX);
        // Every Player that reaches this method must be a Pitcher instance, or the cast throws.
        Pitcher pitcher = (Pitcher)player;
        pitcher.SkillPitching = Mathf.Clamp(pitcher.SkillPitching, 0, SKILL_MAX);
        pitcher.SkillPickOff = Mathf.Clamp(pitcher.SkillPickOff, 0, SKILL_MAX);
        pitcher.Lead = Mathf.Clamp(pitcher.Lead, 0, SKILL_MAX);
    }

    /// <summary>
    /// 練習の後始末：休養の鈍りは練習すれば1日2ずつ抜け（2日休んだ分を1日で取り返す）、能力を範囲に収める
    /// </summary>
    protected void AfterTraining(Player player, Person leader, TrainingResultLog log)
    {
        // Rusty may go below 0 here (1 becomes -1); AdjustMinMax raises it back to 0.
        player.Rusty -= 2;
        AdjustMinMax(player);
    }
}
