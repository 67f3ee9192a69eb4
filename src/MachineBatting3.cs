/// <summary>
/// マシン打撃
/// </summary>
public class MachineBatting3 : MachineBatting {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MachineBatting3()
    {
		name = "マシン打撃";
        level = 3;
		explain = "マシンを使って効率よく打撃練習できます。ただ、機械のコントロールは正確な分、選球眼は身に付きません。レベルの高いスラッガーに最適化されていて、レベルの低いスラッガーでは効果が半減します。スラッガー以外にはLv.2扱いです。";
		category = Category.Batting;
		leaderSkill = LeaderSkill.Batting;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 5;
		// Here -level - 3 is -6. The inherited GrowExtraPhisical rolls Range(0, 2), a 1-in-2
		// Strength chance, and the rest runs exactly as the base DoTraining.
		baseMotivateDrain = -level - 3;
	}

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.MachineBatting3;
        }
    }
}
