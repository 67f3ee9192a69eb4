using System;

/// <summary>
/// 個別技能獲得用練習
/// </summary>
public class SpecialSkillTraining : TrainingStrategy
{
    public SpecialSkillTraining()
    {
        throw new NotImplementedException("issue #3");
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.Special; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        throw new NotImplementedException("issue #3");
    }
}
