/*
 * Outfield fielding drill. DoTraining adjusts motivation, rolls once for a SkillOutField gain, may
 * raise RunSpeed and ThrowPow together, and drains energy. It then runs CenterCondition and
 * AfterTraining in that order.
 */
using System;

/// <summary>
/// 外野ノック
/// </summary>
public class KnockOutfield : TrainingStrategy {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public KnockOutfield()
    {
		name = "外野ノック";
		explain = "ポジション別ではありませんが、外野手としては十分な練習ができます。\n外野手以外でも外野守備能力を上げられます。";
        category = Category.Fielding;
        leaderSkill = LeaderSkill.Fielding;
        level = 2;
        baseEnergyDrain = BASE_ENERGY_DRAIN + 12;
        baseMotivateDrain = 0;
	}

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.KnockOutfield;
        }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		// baseMotivateDrain is 0 here, so only the leader-compatibility effect changes motivation.
		player.Motivation = player.Motivation - baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        int facilityBonus = 0;
        if(GameData.GetMySchool().hasItem(5)) //身体運能向上施設
        {
            facilityBonus = 15;
        }
        // The target falls by twice the current skill. For example, a base of 60 with the item
        // owned and SkillOutField 20 gives 60 + 15 - 40 = 35.
        int target = GetTargetValue(player, player.SenceDefence, manager.SkillFielder) + facilityBonus - player.SkillOutField*2;

        //成長判定
        int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX) * 8 / 10;
		if (target * GetLeadCompatiProbabRate (manager, player) * GetLevelProbabRate (player.SkillOutField) >= rndValue) {
            player.SkillOutField += GetUpWithMotivation(player);
        }

        // One 1-in-2 roll raises both RunSpeed and ThrowPow at once.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            player.RunSpeed++;
            player.ThrowPow++;
        }

        player.NowEnergy -= baseEnergyDrain;

        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
