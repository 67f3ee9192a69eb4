/*
 * Extends Catcher with batting hand, pitching skills, arm angle and a map from special balls to
 * their levels. Per its summary every player is built from this class, which is why other code
 * casts any Player to Pitcher. Derived values are computed on demand: ball speed from throwing
 * power, height and a stored arm-angle correction; meet from batting skill and the batter type
 * kept in Player; and a ball total from rank times level. Special balls are found by scanning the
 * map's keys.
 */
using System.Collections.Generic;

/// <summary>
/// 投手（選手は全員このクラスで作る）
/// </summary>
public class Pitcher : Catcher
{
    /// <summary>
    /// Values start at 1. ArmAngleStr maps Under and any unlisted value to アンダースロー.
    /// </summary>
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
    /// <summary>
    /// Each value is the ball's level, used by SpecialBallTotal and by the player dialog.
    /// </summary>
    public Dictionary<SpecialBall, int> SpecialBallList { get; set; } = new Dictionary<SpecialBall, int>();

    // 腕の角度による球速補正（DataCreater.CreateArmAngleEffect）
    private int nowArmAngleEffect;

    /// <summary>
    /// 現在の守備位置の守備力（ベンチなら練習中の守備位置）
    /// </summary>
    public int NowPositionDefence
    {
        // NowPosition 0 means the bench, so the training position's defence is returned instead.
        get { return NowPosition > 0 ? GetPositionDefence(NowPosition) : TrainingPositionDefence; }
    }

    public string ArmAngleStr
    {
        get
        {
            switch (ArmAngleEnum)
            {
                case ArmAngle.Over: return "オーバースロー";
                case ArmAngle.Quarter3: return "スリークォーター";
                case ArmAngle.Side: return "サイドスロー";
                default: return "アンダースロー";
            }
        }
    }

    /// <summary>
    /// 変化球の総合値（球種の格×精度の合計）
    /// </summary>
    public int SpecialBallTotal
    {
        get
        {
            int total = 0;
            foreach (var ball in SpecialBallList)
            {
                // For example, a rank-3 ball at level 2 and a rank-2 ball at level 4 sum to 6 + 8
                // = 14. No balls gives 0.
                total += ball.Key.Rank * ball.Value;
            }
            return total;
        }
    }

    /// <summary>
    /// ミート：打撃技術、アベレージは＋3、スラッガーは－3
    /// </summary>
    public int GetMeet()
    {
        // For example, SkillBat 20 gives 23 for Average, 17 for Slugger and 20 otherwise.
        return SkillBat + (batterType == BatterType.Average ? 3 : batterType == BatterType.Slugger ? -3 : 0);
    }

    public void SetBatterType(BatterType batterType)
    {
        this.batterType = batterType;
    }

    /// <summary>
    /// 球速（キロ）：肩力、身長（手足の長さ）と腕の角度から
    /// </summary>
    public int GetBallSpeed()
    {
        // Integer math: ThrowPow 50, Height 180 and effect 2 give 100 + 20 + 2 + 2 = 124. A height
        // of 168 adds −2 / 5 = 0, since division truncates toward zero.
        return 100 + ThrowPow * 2 / 5 + (Height - 170) / 5 + nowArmAngleEffect;
    }

    /// <summary>
    /// 制球：投球技術
    /// </summary>
    public int GetControl()
    {
        return SkillPitching;
    }

    public int GetNowArmAngleEffect()
    {
        return nowArmAngleEffect;
    }

    /// <summary>
    /// 腕の角度による球速補正を置き換える
    /// </summary>
    public void SetNowArmAngleEffect(int effect, bool isAdd)
    {
        nowArmAngleEffect = effect;
    }

    /// <summary>
    /// 特殊能力を設定する（0なら外す）
    /// </summary>
    public void SetSpecialSkill(Skill skill, int value)
    {
        // Removing the key instead of storing 0 keeps the skill out of the dialog list, while
        // GetSpecialSkillValue still reads it as 0.
        if (value == 0)
        {
            SpecialSkills.Remove(skill);
        }
        else
        {
            SpecialSkills[skill] = value;
        }
    }

    /// <summary>
    /// 持っている変化球（なければnull）
    /// </summary>
    public SpecialBall GetSpecialBall(SpecialBall.BallEnum ballEnum)
    {
        foreach (SpecialBall ball in SpecialBallList.Keys)
        {
            if (ball.SpecialBallEnum == ballEnum)
            {
                // Returns the first ball of that kind.
                return ball;
            }
        }
        return null;
    }

    public int CountSpecialBallByCategory(SpecialBall.Category category)
    {
        int count = 0;
        foreach (SpecialBall ball in SpecialBallList.Keys)
        {
            if (ball.CategoryEnum == category)
            {
                count++;
            }
        }
        return count;
    }
}
