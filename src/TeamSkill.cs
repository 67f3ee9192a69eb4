/*
 * Each value is the School.SpecialTrainingTeamSkillId it matches, so the numbering skips 3 and 4.
 */
namespace Defines
{
    /// <summary>
    /// 特訓で身に付くチームスキル（値は School.SpecialTrainingTeamSkillId）
    /// </summary>
    public enum TeamSkill
    {
        CounterLeftArm = 1,
        CounterRightSide = 2,
        CounterSlider = 5,
        CounterMovingBall = 6,
        CounterFallBall = 7,
    }
}
