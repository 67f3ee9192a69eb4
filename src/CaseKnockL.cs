/*
 * Case knock variant with a larger motivation gain and likelier extra physical growth; the session
 * itself, including the wisdom roll, is inherited from CaseKnock.
 */
using UnityEngine;

public class CaseKnockL : CaseKnock
{
    public CaseKnockL()
    {
        name = "ケースノック(大)";
        level = 3;
        explain = "実戦を想定し、状況に応じて送球するノックです。基礎技術（内野基礎または外野守備）が26近辺の選手に最適です。" +
            "疲労度はやや低く、広い球場で行うので気持ちよく身体能力が上がります。";
        baseEnergyDrain = TrainingStrategy.BASE_ENERGY_DRAIN + 5;
        baseMotivateDrain = -4;
        category = TrainingStrategy.Category.Fielding;
        leaderSkill = TrainingStrategy.LeaderSkill.Fielding;
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.CaseKnockLarge; }
    }

    protected override void GrowExtraPhisical(Player player)
    {
        // Run speed rises one time in two and throwing power one time in three, against one in
        // five each in CaseKnock.
        if(UnityEngine.Random.Range(0,2) == 0)
        {
            player.RunSpeed += 1;
        }
        if (UnityEngine.Random.Range(0, 3) == 0)
        {
            player.ThrowPow += 1;
        }
    }
}
