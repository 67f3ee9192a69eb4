/*
 * Routes a knock session by training position. Players at positions below 7 get the inherited
 * knock plus a possible wisdom point, while all others get a new KnockInfield session, so only
 * their infield basics can grow.
 */
using UnityEngine;

public class CaseKnockInfield : Knock
{
    public CaseKnockInfield()
    {
        name = "内野ケースノック";
        level = 2;
        explain = "実戦を想定し、状況に応じて送球するノックです。内野手は練習中ポジションの守備力が上がりますが、外野手は内野の基礎能力が上がるだけです。内野基礎能力がある程度（20程度）あった方が成長します。";
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 4;
        baseMotivateDrain = -2;
        category = TrainingStrategy.Category.Fielding;
        leaderSkill = TrainingStrategy.LeaderSkill.Fielding;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.CaseKnockInfield; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        if (player.TrainingPosition < 7)
        {
            base.DoTraining(player, leader, log);
            if (UnityEngine.Random.Range(0, 40) <= 40 - player.Wisdom)
            {
                player.Wisdom += 1;
            }
        }
        else
        {
            // The delegated session applies KnockInfield's own drains and growth rules, not the
            // settings made in this constructor.
            new KnockInfield().DoTraining(player, leader, log);
        }
    }
}
