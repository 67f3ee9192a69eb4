using System;

/// <summary>
/// 冬季練習（他のクラブに参加）
/// </summary>
public class WinterClub : TrainingStrategy
{
    public WinterClub()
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
