using System;
using System.Collections.Generic;

/// <summary>
/// 選手・変化球データの生成
/// </summary>
public static class DataCreater
{
    public static List<Player> InitPlayerList(School school, bool flag, Manager manager, Dictionary<Pitcher.ArmAngle, List<SpecialBall>> ballGacha, int startId, int nowYear)
    {
        throw new NotImplementedException("issue #3");
    }

    public static List<Player> CreatePlayers(School school, int count)
    {
        throw new NotImplementedException("issue #3");
    }

    public static Dictionary<Pitcher.ArmAngle, List<SpecialBall>> CreateSpecialBallGacha()
    {
        throw new NotImplementedException("issue #3");
    }

    public static List<SpecialBall> CreateSpecialBallGacha(Pitcher.ArmAngle armAngle)
    {
        throw new NotImplementedException("issue #3");
    }

    public static int CreateArmAngleEffect(Pitcher.ArmAngle armAngle)
    {
        throw new NotImplementedException("issue #3");
    }
}
