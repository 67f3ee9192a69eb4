/*
 * Simple pick-off drill. After the motivation change it treats every trainee as a Pitcher and
 * rolls once for SkillPickOff. It then runs energy drain, CenterCondition and AfterTraining.
 */
using System;

/// <summary>
/// 牽制
/// </summary>
public class PickOff1st : TrainingStrategy {
    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.PickOff1;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PickOff1st()
    {
		name = "牽制";
        level = 2;
		explain = "シンプルな牽制の練習です。リーダーはバッテリー技術が問われます。";
		category = Category.All;
		leaderSkill = LeaderSkill.Battery;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 6;
		// Subtracting -3 in DoTraining adds 3 motivation.
		baseMotivateDrain = -3;
	}

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation - baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        //牽制能力
        Pitcher p = (Pitcher)player;
        // No position check precedes the cast above, so the trainee must be a Pitcher instance
        // whatever TrainingPosition is. The target falls by twice SkillPickOff.
        int target = GetTargetValue(player, player.SencePitch, manager.SkillBattery) - p.SkillPickOff * 2;

        //成長判定
        int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(p.SkillPickOff) >= rndValue)
        {
            p.SkillPickOff += GetUpWithMotivation(player);
        }

        player.NowEnergy -= baseEnergyDrain;

		CenterCondition (player);

		AfterTraining (player, leader, log);
    }
}
