/*
 * Tennis-ball knock drill for infield basics. DoTraining lowers motivation by 5 before adding the
 * leader effect and rolls once for SkillInField. It always raises Toughness, and on a 1-in-3 roll
 * adds RunSpeed, LegPow and a second Toughness point. Energy drain, CenterCondition and
 * AfterTraining follow.
 */
using System;

/// <summary>
/// テニスボールノック
/// </summary>
public class KnockTennis : TrainingStrategy {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public KnockTennis()
    {
		name = "テニスボールノック";
		explain = "安全なテニスボールで守備の基礎と敏捷性を養います。体力や下半身強化にもなります。\n内野手以外でも内野基礎能力が上がります。";
        category = Category.Fielding;
        leaderSkill = LeaderSkill.Fielding;
        level = 1;
        baseEnergyDrain = BASE_ENERGY_DRAIN + 16;
        baseMotivateDrain = 5;
	}

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.KnockTennis;
        }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
		Manager manager = GetManager(leader, player);

		player.Motivation = player.Motivation - baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // There is no facility bonus. Twice SkillInField is subtracted, so the chance falls as the
        // skill climbs.
        int target = GetTargetValue(player, player.SenceDefence, manager.SkillFielder) - player.SkillInField*2;

        //成長判定
        int rndValue = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillInField) >= rndValue)
        {
            player.SkillInField += GetUpWithMotivation(player);
        }

        // With the roll below, Toughness gains 2 about one time in three and 1 otherwise.
        player.Toughness++;
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            player.RunSpeed++;
            player.Toughness++;
            player.LegPow++;
        }

        player.NowEnergy -= baseEnergyDrain;

        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
}
