/*
 * Extends the knock drill: after the inherited session it may add a wisdom point. It replaces the
 * extra physical growth with a one-in-five chance each for run speed and throwing power.
 */
using UnityEngine;

public class CaseKnock : Knock
{
    public CaseKnock()
    {
        name = "ケースノック";
        level = 3;
        explain = "実戦を想定し、状況に応じて送球するノックです。基礎技術（内野基礎または外野守備）が26近辺の選手に最適です。" +
            "疲労度はやや低く、やる気も余り落ちません";
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 5;
        baseMotivateDrain = -2;
        category = TrainingStrategy.Category.Fielding;
        leaderSkill = TrainingStrategy.LeaderSkill.Fielding;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.CaseKnock; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        base.DoTraining(player, leader, log);
        // Range(0,40) gives 0 to 39, so at wisdom 0 the point always comes, at wisdom 20 the
        // chance is 21 in 40, and above 40 it never comes.
        if (UnityEngine.Random.Range(0, 40) <= 40 - player.Wisdom)
        {
            player.Wisdom += 1;
        }
    }

    protected override void GrowExtraPhisical(Player player)
    {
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
