using System;

/// <summary>
/// 冬季練習（身体＋打撃強化）
/// </summary>
public class WinterBatting : TrainingStrategy
{
    public WinterBatting()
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
