/*
 * Toss-batting drill. It makes one roll for SkillBat against a target built from batting sense and
 * the leader's SkillBat, applies no motivation drain, and then runs energy drain, CenterCondition
 * and AfterTraining.
 */
using System;

/// <summary>
/// トスバッティング
/// </summary>
public class Pepper : TrainingStrategy {
    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.Pepper;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Pepper()
    {
		name = "トスバッティング";
        level = 1;
		explain = "バッティングの基礎です。一定以上の効果は上がりません。";
		category = Category.Batting;
		leaderSkill = LeaderSkill.Batting;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 1;
	}

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation+ GetLeadCompatiEffect(manager, player);

		int target = GetTargetValue (player, player.SenceBatting, manager.SkillBat) - player.SkillBat * 2;

		//成長判定
		int rndValue = UnityEngine.Random.Range (1, TARGET_BASE_MAX * 100 / 115);
		if (target * GetLeadCompatiProbabRate (manager, player) * GetLevelProbabRate (player.SkillBat) >= rndValue) {
			player.SkillBat += GetUpWithMotivation(player);
		}
        
        player.NowEnergy -= baseEnergyDrain;

		CenterCondition (player);

		AfterTraining (player, leader, log);
	}
}
