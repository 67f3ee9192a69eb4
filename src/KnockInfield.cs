/*
 * Runs an infield knock that raises infield basics for any player, whatever their position. The
 * target has the same form as Knock's but subtracts twice the infield skill, and CaseKnockInfield
 * sends non-infielders here.
 */
using UnityEngine;

public class KnockInfield : TrainingStrategy
{

    public KnockInfield()
    {
        name = "内野ノック";
        explain = "ポジション別ではないので、ゴロをさばく基礎能力が上がるだけです。\n内野手以外でも内野基礎能力を上げられます。";
        category = TrainingStrategy.Category.Fielding;
        leaderSkill = TrainingStrategy.LeaderSkill.Fielding;
        level = 2;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 12;
        baseMotivateDrain = 0;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.KnockInfield; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        int facilityBonus = 0;
        if (GameData.GetMySchool().hasItem(5))
        {
            facilityBonus = 15;
        }
        int target = GetTargetValue(player, player.SenceDefence, manager.SkillFielder) + facilityBonus - player.SkillInField * 2;
        // The roll is scaled to 80 percent, so 50 becomes 40 and the check is easier than Knock's.
        // Integer math rounds down, so a roll of 1 becomes 0.
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX)*8/10;

        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(player.SkillInField) >= targetRate)
        {
            player.SkillInField += GetUpWithMotivation(player);
        }
        // Run speed and throwing power rise together, one time in five.
        if(UnityEngine.Random.Range(0,5) == 0)
        {
            player.RunSpeed += 1;
            player.ThrowPow += 1;
        }

        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }

}
