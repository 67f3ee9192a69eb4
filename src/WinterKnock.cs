using System;

/// <summary>
/// 冬季練習（身体＋守備強化）
/// </summary>
public class WinterKnock : TrainingStrategy
{
    public WinterKnock()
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
