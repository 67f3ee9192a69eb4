/*
 * Runs a level-2 free batting session. One random roll is checked against separate contact and
 * long-hit targets, then an eye-training hook gets its own target and roll. After that, strength
 * may grow, energy drops and AfterTraining records the result. The eye hook and the player-aware
 * level rate are virtual, and here eye training does nothing.
 */
using UnityEngine;

public class FreeBatting : TrainingStrategy
{
    public FreeBatting()
    {
        name = "フリーバッティング";
        level = 2;
        explain = "バッティング技術を向上させます。\nこのレベルだと雑になりがちなので、選球眼が上がりません。";
        category = TrainingStrategy.Category.Batting;
        leaderSkill = TrainingStrategy.LeaderSkill.Batting;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 4;
        baseMotivateDrain = -6;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.FreeBatting; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        // A negative drain raises motivation: −6 adds 6.
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        int target = GetTargetValue(player, player.SenceBatting, manager.SkillBat);

        int target1 = target - player.SkillBat * 2;
        int target2 = target - player.SkillLongHit * 2;

        //バット際（仮の目標値：打撃センス仮技術x2以上の場合）
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);

        if (target1 * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillBat, player) >= targetRate)
        {
            player.SkillBat += GetUpWithMotivation(player);
        }

        //アーチ（仮の目標値：打撃センス仮技術x2以上の場合）
        if (target2 * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillLongHit, player) >= targetRate)
        {
            player.SkillLongHit += GetUpWithMotivation(player);
        }

        //選球眼
        target1 = player.SenceBatting + manager.SkillBat - player.Eye * 2;
        targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        this.TrainEye(player, manager, target1, targetRate);

        GrowExtraPhisical(player);
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
    protected override void GrowExtraPhisical(Player player)
    {
        // Range(0, 7 - level) has 7 - level outcomes, so strength rises one time in five at level
        // 2 and one time in four at level 3.
        if (UnityEngine.Random.Range(0, 7 - level) == 0)
        {
            player.Strength += 1;
        }
    }

    protected virtual void TrainEye(Player player, Manager manager, int target, int targetRate)
    {
    }

    /// <summary>
    /// Hook that receives the player; by default it ignores the player and defers to the
    /// single-argument rate.
    /// </summary>
    protected virtual float GetLevelProbabRate(int skill, Player player)
    {
        return this.GetLevelProbabRate(skill);
    }
}
