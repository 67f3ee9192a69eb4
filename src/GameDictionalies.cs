using System;

/// <summary>
/// ゲーム内の辞書（名称・区分の対応）
/// </summary>
public static class GameDictionalies
{
    public static TrainingStrategy GetTrainingStrategy(TrainingStrategy.TrainingPlan plan)
    {
        throw new NotImplementedException("issue #3");
    }

    public static Place GetPlace(int id)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string GetPlaceStr(int id)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string GetSkillStr(Player.Skill skill)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string GetBatterTypeStr(Player.BatterType batterType)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string GetHandStr(int hand)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string ToDayOfWeekStr(int day)
    {
        throw new NotImplementedException("issue #3");
    }

    public static string GetStateName(int stateId)
    {
        throw new NotImplementedException("issue #4");
    }

    public static int GetArea(int stateId)
    {
        throw new NotImplementedException("issue #4");
    }

    public static string GetAreaName(int stateId)
    {
        throw new NotImplementedException("issue #4");
    }
}
