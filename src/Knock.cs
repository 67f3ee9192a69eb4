/*
 * Runs a seat knock session that trains defence at the player's training position. The target
 * comes from defence sense and the leader's fielding skill, gets a flat 15 when the school has
 * item 5, and shrinks by twice the current position defence. Subclasses reuse this session and
 * change the drains, the plan and GrowExtraPhisical.
 */
using UnityEngine;

public class Knock : TrainingStrategy
{
    public Knock()
    {
        name = "シートノック";
        level = 2;
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 8;
        baseMotivateDrain = 0;
        category = TrainingStrategy.Category.Fielding;
        leaderSkill = TrainingStrategy.LeaderSkill.Fielding;
        explain = "選手を定位置に付かせた守備練習の基本です。各自「練習中の守備位置」の守備能力が上がります。\n内野は内野基礎が、外野は外野守備が16程度の生徒に最適です。";
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.Knock; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        Manager manager = GetManager(leader, player);
        player.Motivation += -baseMotivateDrain + GetLeadCompatiEffect(manager, player);

        // Players at positions above 6 get an extra one-in-five chance of a throwing power point.
        if(UnityEngine.Random.Range(0,5) == 0 && player.TrainingPosition > 6)
        {
            player.ThrowPow += 1;
        }
        int facilityBonus = 0;
        if(GameData.GetMySchool().hasItem(5))
        {
            facilityBonus = 15;
        }
        int target = GetTargetValue(player, player.SenceDefence, manager.SkillFielder) + facilityBonus - player.TrainingPositionDefence * 2;
        int targetRate = UnityEngine.Random.Range(1, TARGET_BASE_MAX);
        // The level rate uses infield basics below position 7 and outfield skill otherwise, while
        // any gain goes into the position's own defence value.
        int levelSkill =
            player.TrainingPosition < 7 ? player.SkillInField : player.SkillOutField;

        if (target * GetLeadCompatiProbabRate(manager, player) * GetLevelProbabRate(levelSkill) >= targetRate)
        {
            player.TrainingPositionDefence += GetUpWithMotivation(player);
        }

        // Extra physical growth runs after the skill check, through the virtual hook that the case
        // knock classes replace.
        GrowExtraPhisical(player);
        player.NowEnergy -= baseEnergyDrain;
        CenterCondition(player);

        AfterTraining(player, leader, log);
    }
    protected override void GrowExtraPhisical(Player player)
    {
        if (UnityEngine.Random.Range(0, 10) == 0)
        {
            player.Toughness += 1;
        }
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            player.RunSpeed += 1;
        }
        if (UnityEngine.Random.Range(0, 5) == 0)
        {
            player.ThrowPow += 1;
        }
    }

}
