using System;
using System.Collections.Generic;

/// <summary>
/// 投手（選手は全員このクラスで作る）
/// </summary>
public class Pitcher : Catcher
{
    public enum ArmAngle
    {
        Under = 1,
        Side = 2,
        Quarter3 = 3,
        Over = 4,
    }

    public int BatHand { get; set; }
    public int SkillPitching { get; set; }
    public int SkillPickOff { get; set; }
    public ArmAngle ArmAngleEnum { get; set; }
    public int ChallangingArmAngleId { get; set; }
    public int ChallangingArmAngleTurn { get; set; }
    public bool IsTrainingShadowPitching { get; set; }
    public Dictionary<SpecialBall, int> SpecialBallList { get; set; } = new Dictionary<SpecialBall, int>();

    /// <summary>
    /// 現在の守備位置の守備力
    /// </summary>
    public int NowPositionDefence
    {
        get { throw new NotImplementedException("issue #3"); }
    }

    public string ArmAngleStr
    {
        get { throw new NotImplementedException("issue #3"); }
    }

    public int SpecialBallTotal
    {
        get { throw new NotImplementedException("issue #3"); }
    }

    public int GetMeet()
    {
        throw new NotImplementedException("issue #3");
    }

    public void SetBatterType(BatterType batterType)
    {
        throw new NotImplementedException("issue #3");
    }

    public int GetBallSpeed()
    {
        throw new NotImplementedException("issue #3");
    }

    public int GetControl()
    {
        throw new NotImplementedException("issue #3");
    }

    public int GetNowArmAngleEffect()
    {
        throw new NotImplementedException("issue #3");
    }

    public void SetNowArmAngleEffect(int effect, bool flag)
    {
        throw new NotImplementedException("issue #3");
    }

    public void SetSpecialSkill(Skill skill, int value)
    {
        throw new NotImplementedException("issue #3");
    }

    public SpecialBall GetSpecialBall(SpecialBall.BallEnum ballEnum)
    {
        throw new NotImplementedException("issue #3");
    }

    public int CountSpecialBallByCategory(SpecialBall.Category category)
    {
        throw new NotImplementedException("issue #3");
    }
}
