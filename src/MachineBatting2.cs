/// <summary>
/// マシン打撃
/// </summary>
public class MachineBatting2 : MachineBatting {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MachineBatting2()
    {
		name = "マシン打撃";
        level = 2;
		explain = "マシンを使って効率よく打撃練習できます。ただ、機械のコントロールは正確な分、選球眼は身に付きません。";
		category = Category.Batting;
		leaderSkill = LeaderSkill.Batting;
		baseEnergyDrain = BASE_ENERGY_DRAIN + 5;
		// Level 2 makes this -5. Through the inherited GrowExtraPhisical, Strength gets a 1-in-3
		// roll, and DoTraining is otherwise the base one.
		baseMotivateDrain = -level - 3;
	}

    public override TrainingPlan TrainingPlanEnum
    {
        get
        {
            return TrainingPlan.MachineBatting2;
        }
    }
}
