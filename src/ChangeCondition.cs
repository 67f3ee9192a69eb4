/*
 * A pseudo-training entry under the Special plan that only moves the player's condition through
 * ChangeConditionVelosity. It applies no drain or skill roll and does not call AfterTraining.
 */
using UnityEngine;

public class ChangeCondition : TrainingStrategy
{
    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingStrategy.TrainingPlan.Special; }
    }

    public ChangeCondition()
    {
        name = "調子の調整";
        level = 2;
        explain = "練習ではなく調子の変動用";
        category = TrainingStrategy.Category.None;
        leaderSkill = TrainingStrategy.LeaderSkill.Character;
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        this.ChangeConditionVelosity(player);
    }
}
