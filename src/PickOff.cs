/*
 * Pick-off versus steal drill whose gains depend on TrainingPosition. Positions above 2 roll for
 * RunSpeed and SkillRun. Position 1 is treated as a Pitcher and rolls for SkillPickOff at an extra
 * energy cost of 10. Position 2 rolls for ThrowPow and TrainingPositionDefence. Every player then
 * gets a Wisdom roll that grows rarer as Wisdom rises, followed by the base energy drain,
 * CenterCondition and AfterTraining.
 */
using System;

/// <summary>
/// 牽制vs盗塁
/// </summary>
public class PickOff : TrainingStrategy {
    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.PickOff;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PickOff()
    {
		name = "牽制ｖｓ盗塁";
        level = 3;
		explain = "投手や捕手が牽制し、走者はそれをかいくぐって盗塁します。投手は牽制技術、捕手は肩と守備、それ以外は走塁技術が上がります。リーダーはバッテリー技術と走塁技術が問われます。難度が高い練習なので、既に技術が備わってる生徒向けです。";
		category = Category.All;
		leaderSkill = LeaderSkill.Battery;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 5;
		// Subtracting -3 raises motivation by 3 before the leader effect.
		baseMotivateDrain = -3;
	}

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation - baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        //走塁側の成長判定
        if (player.TrainingPosition > 2)
        {
            if(UnityEngine.Random.Range(0, 2) == 0)
            {
                player.RunSpeed += 1;
            }
            
            // Twice SkillRun is subtracted, so the target falls as the skill rises.
            int target = GetTargetValue(player, player.SenceRun, manager.SkillRun) - player.SkillRun * 2;

            //成長判定
            int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillRun) >= rndValue)
            {
                player.SkillRun += GetUpWithMotivation(player);
            }
        }

        //牽制練習
        if (player.TrainingPosition == 1) //投手
        {
            // Precondition: a position-1 trainee must be a Pitcher instance, or this cast throws.
            Pitcher p = (Pitcher)player;
            int target = GetTargetValue(player, player.SencePitch, manager.SkillBattery) - p.SkillPickOff * 2;

            //成長判定
            int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(p.SkillPickOff) >= rndValue)
            {
                p.SkillPickOff += GetUpWithMotivation(player);
            }

            // Pitchers lose these 10 on top of the baseEnergyDrain applied below.
            player.NowEnergy -= 10;
        }

        if (player.TrainingPosition == 2) //捕手
        {
            if (UnityEngine.Random.Range(0, 2) == 0)
            {
                player.ThrowPow += 1;
            }

            // Catchers are rated against the leader's SkillBattery, not a fielding skill.
            int target = GetTargetValue(player, player.SenceDefence, manager.SkillBattery) - player.TrainingPositionDefence * 2;

            //成長判定
            int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
            if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.TrainingPositionDefence) >= rndValue)
            {
                player.TrainingPositionDefence += GetUpWithMotivation(player);
            }
        }

        // Range(0, 40) gives 0..39. Wisdom 0 or 1 always passes, Wisdom 20 passes 21 in 40, Wisdom
        // 40 passes 1 in 40, and 41 or more never passes.
        if(UnityEngine.Random.Range(0, 40) <= 40 - player.Wisdom)
        {
            player.Wisdom += 1;
        }

        player.NowEnergy -= baseEnergyDrain;

		CenterCondition (player);

		AfterTraining (player, leader, log);
	}
}
