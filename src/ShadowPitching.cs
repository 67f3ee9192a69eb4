using System;

/// <summary>
/// シャドーピッチング
/// </summary>
public class ShadowPitching : TrainingStrategy
{
    public ShadowPitching()
    {
        throw new NotImplementedException("issue #3");
    }

    public override TrainingPlan TrainingPlanEnum
    {
        get { return TrainingPlan.ShadowPitching; }
    }

    public override void DoTraining(Player player, Person leader, TrainingResultLog log)
    {
        throw new NotImplementedException("issue #3");
    }
}
