/// <summary>
/// 変化球
/// </summary>
public class SpecialBall
{
    /// <summary>
    /// The order of these values matters. SavedGame uses each value's int as an index into
    /// GetAllSpecialBalls, so inserting a value in the middle would shift every saved ball that
    /// follows it.
    /// </summary>
    public enum BallEnum
    {
        Changeup,
        Circle,
        Curve,
        CurveSlow,
        CurveSmall,
        CurveSpecial,
        Cutter,
        Fork,
        ForkSpecial,
        Knuckle,
        KnuckleCurve,
        Screw,
        Shoot,
        Sinker,
        Slider,
        SliderSpecial,
        Split,
        SplitSmall,
        TwoSeam,
        VSlider,
        ShootSpecial,
        Cutting,
    }

    public enum Category
    {
        Breaking,
        Slider,
        Fall,
        Inside,
        Miracle,
    }

    // GameData.GetAllSpecialBalls の4・5番目の引数（1～5の格と、出やすさ）
    private int rank;
    /// <summary>
    /// Both rank and rate are set only by the constructor and can be read only through Rank and
    /// Rate.
    /// </summary>
    private int rate;

    /// <summary>
    /// The kind, name and category can be changed later through their setters; the rank and rate
    /// cannot.
    /// </summary>
    public SpecialBall(BallEnum ballEnum, string name, Category category, int rank, int rate)
    {
        SpecialBallEnum = ballEnum;
        Name = name;
        CategoryEnum = category;
        this.rank = rank;
        this.rate = rate;
    }

    public int Rank
    {
        get { return rank; }
    }

    public int Rate
    {
        get { return rate; }
    }

    public BallEnum SpecialBallEnum { get; set; }
    public string Name { get; set; }
    public Category CategoryEnum { get; set; }
}
