/*
 * Checks, prices and edits a school's weekly training schedule, and gates the buttons that advance
 * time, request practice games, and load or copy schedules. CheckTraining shows an Ok box and
 * returns false on hard errors, but collects soft warnings into one Yes/No box whose Yes path sets
 * isIgnoreCheck and advances again. Edits for the open day (operateDay) wait in tmpTrainingPlans
 * and tmpTrainingLeaders. trainingPlayers keeps, per day, the players at each place, with place 0
 * holding those not training. OnSelectDay writes the tmp data and the on-screen lists into the old
 * day before operateDay moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingSceneScript : MonoBehaviour
{

    // 練習を開始するかチェック
    // Trueなら練習を開始してOK
    private bool CheckTraining()
    {
        // The range from advanceDates sets which weekdays the day loops check: 0 limits them to
        // today, and any other value covers today through DATE_NUM. A range of 2 also forces the
        // lineup checks in a week with no scheduled game.
        var range = advanceDates.GetRange();

        // 未設定かチェック
        int startDay = GameData.NowDayInWeek;
        // Each soft warning appends one line ending in a newline; they are shown together in one
        // Yes/No box at the end instead of stopping at the first.
        string warnMessage = "";
        int endDay = DATE_NUM;

        //今日を指定した場合は今日の練習だけ行う
        if (range == 0)
        {
            startDay = GameData.NowDayInWeek;
            endDay = GameData.NowDayInWeek;
        }

        // チュートリアル中かチェック
        if (GameData.IsTutorialWaiting
            && GameData.TutorialPhase != 4) // 最初の練習だけは除く
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", "チュートリアル中なので、これ以上時間を進められません。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return false;
        }

        // 体験版の期間をすぎていないかチェック
        if (GameData.NowTurn >= ((12 * GameData.MAX_WEEK * 7) * 2) + 7
            && _shareKey != SHARE_KEY
            && !isIgnoreTrialEndCheck)
        {
            // The trial limit is a turn threshold built from GameData.MAX_WEEK, skipped when
            // _shareKey equals SHARE_KEY or isIgnoreTrialEndCheck is set. Yes opens the save
            // dialog and No shows the trial end message.
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", "体験版でのプレイはここまでです。\n" +
                "最後にセーブしますか？", new UnityEngine.Events.UnityAction(this.ShowSaveDialog), new UnityEngine.Events.UnityAction(this.ShowTrialEndMessage), null, null, false, "YesNo", true, false);
            return false;
        }

        // CheckPositions needs all nine positions held by players who are neither injured nor
        // suspended; CheckPositionInjury only decides whether the extra hint line is added to the
        // message.
        if (GameData.ExistGameScheduleWeek(GameData.NowTurn) || range == 2)
        {
            if (!CheckPositions(GameData.GetMyPlayers()))
            {
                string moreInformp = "";
                if (CheckPositionInjury(GameData.GetMyPlayers()))
                {
                    moreInformp = "\n怪我人や休部中の人がオーダーに入っていないでしょうか。";
                }
                this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "オーダー未設定", "試合を控えてオーダーが決まっていません。" + moreInformp + "\n" +
                    "「編成」で設定してください。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
                return false;
            }
            else if (!CheckBenchCount())
            {
                // Players whose NowPosition is zero or more count as bench members, and more than
                // 18 fails, matching the 18 written into the message.
                this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "オーダー未設定", "試合を控えてベンチ入りメンバーが決まっていません。" + "\n" +
                    "「編成」→「ベンチ入り設定」でベンチ入り人数を" + 18 + "人以下に絞ってください。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
                return false;
            }
        }

        // On a game day time advances without the plan, cost, captain, leader, energy and
        // tournament-eve checks below.
        if (GameData.IsGameDay())
        {
            return true;
        }

        // 未設定のチェック
        if (GameData.GetMySchool().SpecialTrainingId == 0
            && GameData.GetMySchool().WinterTrainingId == 0)
        {
            string alertPlanLacks = "";
            // Each day is named at most once, because the inner loop breaks at the first place
            // that has players but no plan. Two such days give their names joined by "、" and then
            // "曜日".
            for (int i = startDay; i <= endDay; i++)
            {
                for (int j = 1; j <= MAX_PLACES; j++)
                {
                    if (trainingPlayers[i][j].Count > 0
                        && GameData.TrainingPlans[i][j] == null)
                    {
                        alertPlanLacks += alertPlanLacks.Length == 0
                            ? GameDictionalies.ToDayOfWeekStr(i)
                            : "、" + GameDictionalies.ToDayOfWeekStr(i);
                        break;
                    }
                }
            }
            if (alertPlanLacks.Length > 0)
            {
                this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "練習未設定", "選手がいるのに練習が未設定の場所があります。\n" + alertPlanLacks + "曜日", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
                return false;
            }
        }
        // コストオーバーのチェック
        int totalCost = GetTotalCost();
        if (totalCost > GameData.GetMySchool().TotalCost)
        {
            string addMsg = "";
            if (GameData.ExistGameScheduleWeek(GameData.NowTurn))
            {
                addMsg = "\n（今週は試合が入ってるのでコストが変動しています）";
            }
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "コストオーバー", "コストオーバーです。\n" +
                totalCost + "/" + GameData.GetMySchool().TotalCost + addMsg, null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return false;
        }

        // キャプテンのチェック
        if (!GameData.ExistCaptain())
        {
            ShowNoCaptainMessage();
            return false;
        }

        // リーダーの重複設定のチェック
        if (GameData.GetMySchool().SpecialTrainingId == 0
            && GameData.GetMySchool().WinterTrainingId == 0)
        {
            for (int i = startDay; i <= endDay; i++)
            {
                // dayLeaders is rebuilt for each day, so one leader may lead on different days but
                // not at two places on the same day; the first repeated Id stops with an error.
                List<int> dayLeaders = new List<int>();
                for (int j = 1; j <= MAX_PLACES; j++)
                {
                    if (GameData.TrainingLeaders[i][j] != null
                        && dayLeaders.Contains(GameData.TrainingLeaders[i][j].Id))
                    {
                        this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", GameDictionalies.ToDayOfWeekStr(i) + "曜日、練習リーダーが二箇所で指導してます。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
                        return false;
                    }
                    else if (GameData.TrainingLeaders[i][j] != null)
                    {
                        dayLeaders.Add(GameData.TrainingLeaders[i][j].Id);
                    }
                }
            }

            // リーダーの選手がその場所の練習に参加しているかのチェック
            for (int i = startDay; i <= endDay; i++)
            {
                for (int j = 1; j <= MAX_PLACES; j++)
                {
                    // A leader with Id 0 is skipped, and the manager may lead anywhere without
                    // training there. Any other leader must be a player whose TrainingDic entry
                    // for that day names this place. A leader Id that matches none of the school's
                    // players passes this check.
                    if (GameData.TrainingLeaders[i][j] != null
                        && GameData.TrainingLeaders[i][j].Id != 0)
                    {
                        if (GameData.TrainingLeaders[i][j].Id != GameData.GetManager().Id)
                        {
                            foreach (var player in GameData.GetMyPlayers())
                            {
                                if (player.Id == GameData.TrainingLeaders[i][j].Id)
                                {
                                    if (player.TrainingDic.ContainsKey(i)
                                        && player.TrainingDic[i] == j)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", GameDictionalies.ToDayOfWeekStr(i) + "曜日、" + player.NameFirst + "君が練習参加してないのに練習リーダーになっています。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // 警告チェック
            if (!isIgnoreCheck)
            {
                // 練習リーダーのチェック
                for (int i = startDay; i <= endDay; i++)
                {
                    for (int j = 1; j <= MAX_PLACES; j++)
                    {
                        // Each place with a plan but no leader adds its own line; the words
                        // "リーダーがいません" are searched for later to choose the leader advice.
                        if (GameData.TrainingPlans[i][j] != null
                            && GameData.TrainingLeaders[i][j] == null)
                        {
                            warnMessage += GameDictionalies.ToDayOfWeekStr(i) + "曜日" + GetPlaceName(j) + "のリーダーがいません。\n";
                        }
                    }
                }
            }

            // 練習人数のチェック
            if (!isIgnoreCheck
                && GameData.GetMySchool().SpecialTrainingId == 0
                && GameData.GetMySchool().WinterTrainingId == 0
                && GameData.GetMySchool().TotalCost < 80) // コスト８０以上なら練習量気にしない
            {
                for (int i = startDay; i <= endDay; i++)
                {
                    for (int j = 1; j <= MAX_PLACES; j++)
                    {
                        // A planned place that no player trains at on that day adds a warning. The
                        // break keeps it to one warning per day, and the whole check is skipped
                        // once TotalCost reaches 80.
                        if (GameData.TrainingPlans[i][j] != null
                            && !GameData.GetMyPlayers().Exists(p => p.TrainingDic.ContainsKey(i) && p.TrainingDic[i] == j))
                        {
                            warnMessage += GameDictionalies.ToDayOfWeekStr(i) + "曜日" + GameDictionalies.GetPlaceStr(j) + "で練習する生徒がいません。\n";
                            break;
                        }
                    }
                }
            }
            // 練習日数のチェック
            int dayCount = 0;
            if (!isIgnoreCheck)
            {
                for (int i = startDay; i <= endDay; i++)
                {
                    // A day counts as a rest day when no place from 1 to MAX_PLACES has a player.
                    // With range 0 only today is looked at, so dayCount cannot pass 2 and this
                    // warning never fires.
                    bool exist = false;
                    for (int j = 1; j <= MAX_PLACES; j++)
                    {
                        if (trainingPlayers[i][j].Count > 0)
                        {
                            exist = true;
                        }
                    }
                    if (!exist)
                    {
                        dayCount++;
                    }
                }
                if (dayCount > 2)
                {
                    warnMessage += "練習しない日が３日以上あります。\n";
                }
            }

            // 故障してる人が練習してないかをチェック
            foreach (var player in GameData.GetMyPlayers())
            {
                // Injured and suspended players are checked over every day from 1 to DATE_NUM, not
                // just the range. Any TrainingDic entry blocks, even one for a day before today,
                // and the error names the first such day. These two checks run only when neither
                // special nor winter training is set.
                if (player.InjurySpan > 0)
                {
                    for (int i = 1; i <= DATE_NUM; i++)
                    {
                        if (player.TrainingDic.ContainsKey(i))
                        {
                            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", GameDictionalies.ToDayOfWeekStr(i) + "曜日、故障してるはずの" + player.NameFirst + "君が練習に参加しています。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
                            return false;
                        }
                    }
                }
            }

            // 休部中の人が練習してないかをチェック
            foreach (var player in GameData.GetMyPlayers())
            {
                if (player.IsSabotage)
                {
                    for (int i = 1; i <= DATE_NUM; i++)
                    {
                        if (player.TrainingDic.ContainsKey(i))
                        {
                            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", GameDictionalies.ToDayOfWeekStr(i) + "曜日、休部中の" + player.NameFirst + "君が練習参加者に入っているので外してください。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
                            return false;
                        }
                    }
                }
            }
        }

        // 練習体力が限界のチェック
        string noEnergyPlayerNames = "";
        if (!isIgnoreCheck
            && GameData.GetMySchool().SpecialTrainingId == 0
            && GameData.GetMySchool().WinterTrainingId == 0)
        {
            foreach (var player in GameData.GetMyPlayers())
            {
                // With range 0 each player is judged on today alone; otherwise CheckTrainEnergy
                // simulates the days of the range.
                if (range == 0)
                {
                    if (!CheckTrainEnergyDay(player))
                    {
                        noEnergyPlayerNames = noEnergyPlayerNames == "" ? player.NameFirst + "君"
                            : noEnergyPlayerNames + "や" + player.NameFirst + "君";
                    }
                }
                else
                {
                    if (!CheckTrainEnergy(player, startDay, endDay))
                    {
                        noEnergyPlayerNames = noEnergyPlayerNames == "" ? player.NameFirst + "君"
                            : noEnergyPlayerNames + "や" + player.NameFirst + "君";
                    }
                }
                // The loop stops once the joined names pass 10 characters, so later players with
                // low energy are left out of the warning.
                if (noEnergyPlayerNames.Length > 10)
                {
                    break;
                }
            }
            if (noEnergyPlayerNames.Length > 0)
            {
                if (range == 0)
                {
                    warnMessage += noEnergyPlayerNames + "の体力は限界です。\n";
                }
                else
                {
                    warnMessage += noEnergyPlayerNames + "の体力で今週の練習に耐えられるか心配です。";
                }
            }
        }

        if (!isIgnoreCheck)
        {
            // 試合前日に負荷のかかる練習をしていないか警告
            if (range == 0)
            {
                // Tomorrow's turn is looked up. If it holds a tournament game, any plan today
                // other than Mental, Meeting, Bant or Pepper adds one warning, and the break stops
                // after the first.
                if (GameData.GetNowGameSchedule(GameData.NowTurn + 1) != null)
                {
                    if (GameData.GetNowGameSchedule(GameData.NowTurn + 1).IsTournament)
                    {
                        for (int i = 1; i <= MAX_PLACES; i++)
                        {
                            if (GameData.TrainingPlans[startDay][i] != null
                                && GameData.TrainingPlans[startDay][i].TrainingPlanEnum != TrainingStrategy.TrainingPlan.Mental
                                && GameData.TrainingPlans[startDay][i].TrainingPlanEnum != TrainingStrategy.TrainingPlan.Meeting
                                && GameData.TrainingPlans[startDay][i].TrainingPlanEnum != TrainingStrategy.TrainingPlan.Bant
                                && GameData.TrainingPlans[startDay][i].TrainingPlanEnum != TrainingStrategy.TrainingPlan.Pepper)
                            {
                                warnMessage += "明日は試合ですが、負荷の高い練習が入っています。生徒達を休ませなくてよいですか？\n";
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // For a multi-day range, each of the next seven turns that holds a tournament game
                // is matched with the weekday plans from the formula below, and the break limits
                // it to one warning per game.
                for (int i = 1; i < 8; i++)
                {
                    if (GameData.GetNowGameSchedule(GameData.NowTurn + i) != null)
                    {
                        if (GameData.GetNowGameSchedule(GameData.NowTurn + i).IsTournament)
                        {
                            for (int j = 1; j <= MAX_PLACES; j++)
                            {
                                // Example: NowTurn 10 and i 1 give (10 + 1 - 1) % 7 + 1 = 4, and
                                // with i 4 the result wraps to (13 % 7) + 1 = 7.
                                int day = (GameData.NowTurn + i - 1) % 7 + 1;
                                var plan = GameData.TrainingPlans[day][j];
                                if (plan != null
                                    && plan.TrainingPlanEnum != TrainingStrategy.TrainingPlan.Mental
                                    && plan.TrainingPlanEnum != TrainingStrategy.TrainingPlan.Meeting
                                    && plan.TrainingPlanEnum != TrainingStrategy.TrainingPlan.Bant
                                    && plan.TrainingPlanEnum != TrainingStrategy.TrainingPlan.Pepper)
                                {
                                    warnMessage += i + "日後に試合ですが、負荷の高い練習が入っています。生徒達を休ませなくてよいですか？\n";
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        if (warnMessage.Length > 0)
        {
            // Returning false here means time advances only if the player answers Yes, which calls
            // IgnoreTrainCheck; StringUtil.OmitString with 20 is applied before the question is
            // appended.
            warnMessage = StringUtil.OmitString(warnMessage, 20);
            warnMessage = warnMessage + "このまま時間を進めますか？";

            // The first matching case wins, so the leader advice comes before the energy advice.
            // Each is offered only while advice is on and its flag in ConfigData.AdviceFlags is
            // unset, and then No shows the advice instead of doing nothing.
            if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.Leader]
                && warnMessage.Contains("リーダーがいません"))
            {
                // リーダーのアドバイスの表示
                this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", warnMessage, new UnityEngine.Events.UnityAction(this.IgnoreTrainCheck), new UnityEngine.Events.UnityAction(this.ShowLeaderAdvice), null, null, false, "YesNo", true, false);
            }
            else if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.Energy]
                && (warnMessage.Contains("の体力は限界です") || warnMessage.Contains("の体力で今週の練習に耐えられるか心配です")))
            {
                // 体力限界のアドバイスの表示
                this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", warnMessage, new UnityEngine.Events.UnityAction(this.IgnoreTrainCheck), new UnityEngine.Events.UnityAction(this.ShowEnergyAdvice), null, null, false, "YesNo", true, false);

            }
            else
            {
                this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", warnMessage, new UnityEngine.Events.UnityAction(this.IgnoreTrainCheck), new UnityEngine.Events.UnityAction(NoFunction), null, null, false, "YesNo", true, false);
            }
            return false;
        }

        // isIgnoreCheck is cleared on success, so skipping the warnings lasts for one passing run
        // only and the next advance warns again.
        isIgnoreCheck = false;
        return true;
    }

    // 不安を表示する
    private void ShowWarnTrainMessage(string warnMessage)
    {
        // Builds a one-page message spoken by GameData.Support, with an empty name when it is
        // null. It offers 練習開始 and 考え直す, and AnswerWarn, set as the end event, reads the choice
        // once the message closes.
        List<string> messages = new List<string>();
        List<string> messangers = new List<string>();
        messangers.Add(GameData.Support == null ? "" : GameData.Support.NameFull);
        messages.Add(warnMessage);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessangerName = messangers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = this.AnswerWarn;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowSelectMessage(new string[] { "練習開始", "考え直す" });
    }

    // YesNoの回答を受け取る
    private void AnswerWarn()
    {
        int option = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().GetSelectedOption();
        // Option 0 is the first choice, 練習開始: it sets isIgnoreCheck and advances the same range
        // again. Any other choice leaves the schedule open for editing.
        if (option == 0)
        {
            this.isIgnoreCheck = true;
            BtnNextClick(advanceDates.GetRange());
        }
    }

    // 場所のIDから場所名を返す
    private string GetPlaceName(int id)
    {
        return GameDictionalies.GetPlace(id).Name;
    }

    // ポジションが設定されているかをチェックする
    public bool CheckPositions(List<Player> players)
    {

        Player[] positionPlayers;
        // Slot k holds the player for NowPosition k + 1, so fielded positions run 1 to 9; the
        // first healthy, active player seen for a slot keeps it and later ones are ignored.
        positionPlayers = new Player[9];

        // 試合中のポジションをリセット
        foreach (var player in players)
        {
            // Every player's PositionInGame is reset to 0 as a side effect, even when the lineup
            // check then fails.
            player.PositionInGame = 0;
            if (player.NowPosition > 0 && positionPlayers[player.NowPosition - 1] == null
                && !player.IsInjury && !player.IsSabotage)
            {
                positionPlayers[player.NowPosition - 1] = player;
            }
        }

        for (int i = 0; i < 9; i++)
        {
            // An empty slot fails the lineup, including a position whose only holders are injured
            // or suspended.
            if (positionPlayers[i] == null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Returns true as soon as any player with a nonzero NowPosition is injured or suspended.
    /// </summary>
    public bool CheckPositionInjury(List<Player> players)
    {
        foreach (var player in players)
        {
            if (player.NowPosition != 0)
            {
                if (player.IsInjury || player.IsSabotage)
                {
                    return true;
                }
            }
        }

        return false;
    }
    // ベンチ入りの人数をチェックする
    private bool CheckBenchCount()
    {
        // ベンチ入りの人数は,最大ベンチ入り人数（１８人）以下にすること
        if (GameData.GetMyPlayers().FindAll(p => p.NowPosition >= 0).Count > 18)
        {
            return false;
        }
        else
        {
            return true;
        }
    }


    // コスト計算
    public int GetTotalCost()
    {
        int totalCost = 0;
        for (int i = 1; i <= DATE_NUM; i++)
        {
            // Each day adds either a game cost or the Cost of every place with a plan. A
            // tournament adds 0, an away game adds COST_GAME_VISITORGROUND and a home game adds
            // COST_GAME_MYGROUND. For example, a day without a game and with plans at two places
            // of Cost 3 and 5 adds 8.
            GameSchedule game = GameData.GetNowGameSchedule(GameData.GetTurnFromDay(i));
            if (game != null)
            {
                if (game.IsTournament)
                {
                    totalCost += 0;
                }
                else if (game.IsVisitorGround)
                {
                    totalCost += COST_GAME_VISITORGROUND;
                }
                else
                {
                    totalCost += COST_GAME_MYGROUND;
                }
            }
            else if (i == operateDay)
            {
                for (int j = 1; j <= MAX_PLACES; j++)
                {
                    if (tmpTrainingPlans.ContainsKey(j) && tmpTrainingPlans[j] != null)
                    {
                        totalCost += GameDictionalies.GetPlace(j).Cost;
                    }
                }
            }
            else
            {
                for (int j = 1; j <= MAX_PLACES; j++)
                {
                    if (GameData.TrainingPlans[i][j] != null)
                    {
                        totalCost += GameDictionalies.GetPlace(j).Cost;
                    }
                }
            }
        }

        return totalCost;
    }

    // 練習を行う前に体力が大丈夫かをチェックする
    private bool CheckTrainEnergyDay(Player player)
    {
        // 練習を行う前に体力が１割を切っているかをチェック
        if (((player.NowEnergy - 23) * 100 / player.ToughnessWithRusty < 10)
            && player.TrainingDic.ContainsKey(GameData.NowDayInWeek))
        {
            // This fails only when the player trains today and (NowEnergy - 23) * 100 /
            // ToughnessWithRusty is under 10 in integer math. For example, NowEnergy 30 with
            // toughness 100 gives 7 and fails, while NowEnergy 40 gives 17 and passes.
            return false;
        }
        else
        {
            return true;
        }
    }

    // 練習を行う一週間で体力が大丈夫かをチェックする
    private bool CheckTrainEnergy(Player player, int startDay, int endDay)
    {
        // Simulates each day of the range: a training day costs 7, and a rest day restores half of
        // ToughnessWithRusty, capped at ToughnessWithRusty. For example, with energy 30 and
        // toughness 40, train, train, rest gives 23, 16, 36 and passes; starting at 20 gives 13,
        // then 6, and fails on the second day.
        int dayEnergy = player.NowEnergy;
        for (int i = startDay; i <= endDay; i++)
        {
            if (player.TrainingDic.ContainsKey(i))
            {
                dayEnergy -= 7;
            }
            else
            {
                dayEnergy += player.ToughnessWithRusty / 2;
                dayEnergy = Mathf.Min(dayEnergy, player.ToughnessWithRusty);
            }

            // The check runs after every day, so one low day fails even if later rest days would
            // recover.
            if (dayEnergy < 10)
            {
                return false;
            }
        }

        return true;
    }

    // 練習開始ボタン（チェック無視）
    private void IgnoreTrainCheck()
    {
        // This is the Yes callback of the warning box. With isIgnoreCheck set the warning blocks
        // are skipped, but the hard errors in CheckTraining still run.
        isIgnoreCheck = true;
        BtnNextClick(advanceDates.GetRange());
    }


    // 休養、強化ミーティング
    private void RestPlayer(Player player, Rest rest, TrainingResultLog log)
    {
        // Rest is applied without a leader, so null is passed in the leader's place.
        rest.DoTraining(player, null, log);
    }
    // 練習
    private void TrainPlayer(Player player, TrainingStrategy training, Person leader, TrainingResultLog log)
    {
        if (training == null)
        {
            // A null strategy leaves both the player and the log untouched.
            return;
        }
        training.DoTraining(player, leader, log);
    }

    public void RefreshRecoverPlayerPanel()
    {
    }

    // 練習曜日の選択
    public void OnSelectDay(int day = -1)
    {
        // 今日にする
        if (day == -1) day = GameData.NowDayInWeek;

        // すでに選択済みの場合
        if (operateDay == day)
        {
            // Re-selecting the open day only refreshes the buttons and messages, keeping the tmp
            // data and the on-screen lists. CheckPreviousDay runs after DspScheduleMessage, so the
            // past-day text replaces the schedule text.
            RefreshDayButton();
            DspScheduleMessage(operateDay);
            CheckPreviousDay();
            return;
        }

        // 現在の曜日パネルのデータを取得
        SetTrainingDatasFromTmp();
        SetTrainingData();

        // operateDay must hold the new day before StartDayChange runs; the layout groups are then
        // recalculated at once.
        operateDay = day;
        StartDayChange();

        foreach (var layout in verticalLayouts)
        {
            layout.SetLayoutVertical();
            layout.SetLayoutHorizontal();
        }

        if (GameData.IsTutorialWaiting)
        {
            if (GameData.TutorialPhase == 5)
            {
                // ２度出さないように次のフェーズに進める
                GameData.TutorialPhase++;
                GameData.IsTutorialWaiting = false;
            }
        }
    }

    // 過去ならばUIを無効にする
    private void CheckPreviousDay()
    {
        // On a day before today every training dropdown is disabled and the message pane says why;
        // otherwise they are enabled again and the pane is left as DspScheduleMessage set it.
        if (operateDay < GameData.NowDayInWeek)
        {
            for (int i = 0; i < MAX_PLACES; i++)
            {
                paneTrainPlaceRTfs[i].Find("SelectTraining").GetComponent<Dropdown>().enabled = false;
            }
            this.transform.Find("PaneMessage").Find("TextMessage").GetComponent<Text>().text = "現在より前の日なので練習設定はできません。";
            this.transform.Find("PaneMessage").gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < MAX_PLACES; i++)
            {
                paneTrainPlaceRTfs[i].Find("SelectTraining").GetComponent<Dropdown>().enabled = true;
            }
        }
    }

    // 試合日のメッセージを表示する
    private void DspScheduleMessage(int day)
    {
        GameSchedule game = GameData.GetNowGameSchedule(GameData.GetTurnFromDay(day));
        // A game day takes priority over special training, which takes priority over winter
        // training. The cost shown follows the same rule as GetTotalCost, with 0 for tournaments.
        if (game != null)
        {
            int gameCost = game.IsVisitorGround ? COST_GAME_VISITORGROUND : COST_GAME_MYGROUND;
            if (game.IsTournament)
            {
                gameCost = 0;
            }
            this.transform.Find("PaneMessage").Find("TextMessage").GetComponent<Text>().text = "試合日なので練習は行われません。（コスト：" + gameCost.ToString() + "）";
            this.transform.Find("PaneMessage").gameObject.SetActive(true);
        }
        else if (GameData.GetMySchool().SpecialTrainingId > 0)
        {
            this.transform.Find("PaneMessage").Find("TextMessage").GetComponent<Text>().text = "特訓中なので普通の練習は行われません。";
            this.transform.Find("PaneMessage").gameObject.SetActive(true);
        }
        else if (GameData.GetMySchool().WinterTrainingId > 0)
        {
            this.transform.Find("PaneMessage").Find("TextMessage").GetComponent<Text>().text = "冬の特訓期間なので普通の練習は行われません。";
            this.transform.Find("PaneMessage").gameObject.SetActive(true);
        }
        else
        {
            this.transform.Find("PaneMessage").gameObject.SetActive(false);
        }
    }

    // 練習リスト登録
    public void InitTrainingData()
    {
        // Every day gets empty lists for places 0 to MAX_PLACES, with place 0 as the pool of
        // players not training. The tmp plan and leader for each place are reset to null.
        GameData.InitTrainingData();
        for (int i = 1; i <= DATE_NUM; i++)
        {
            Dictionary<int, List<Player>> dic = new Dictionary<int, List<Player>>();
            for (int j = 0; j <= MAX_PLACES; j++)
            {
                dic[j] = new List<Player>();
            }
            trainingPlayers[i] = dic;
        }

        for (int i = 0; i <= MAX_PLACES; i++)
        {
            tmpTrainingPlans[i] = null;
            tmpTrainingLeaders[i] = null;
        }
    }
    private void SetTrainingPlayers()
    {
        // Rebuilds the per-day lists from each player's TrainingDic: a player goes to the place
        // stored for that day, or to place 0 when that day has no entry. For example, TrainingDic
        // {1: 2} puts the player at place 2 on day 1 and at place 0 on every other day.
        for (int i = 1; i <= DATE_NUM; i++)
        {
            Dictionary<int, List<Player>> dic = new Dictionary<int, List<Player>>();
            for (int j = 0; j <= MAX_PLACES; j++)
            {
                List<Player> players = new List<Player>();
                foreach (var player in GameData.GetMyPlayers())
                {
                    if (player.TrainingDic.ContainsKey(i) && j == player.TrainingDic[i])
                    {
                        players.Add(player);
                    }
                    else if (j == 0 && !player.TrainingDic.ContainsKey(i))
                    {
                        players.Add(player);
                    }
                }
                dic.Add(j, players);
            }
            trainingPlayers[i] = dic;
        }
    }
    private void SetTrainingData()
    {
        Dictionary<int, List<Player>> dic = new Dictionary<int, List<Player>>();
        // Reads the lists as they appear on screen: children of the rest scroll view become place
        // 0, and children of the place pane at index i become place i + 1. The result replaces
        // trainingPlayers for operateDay, and every child must carry a DraggableRawPlayerTr.
        Transform contentTransRaw
            = this.transform.Find("Panel").Find("ScrollRest").Find("Viewport").Find("Content");
        List<Player> paneRawPlayers = new List<Player>();
        for (int i = 0; i < contentTransRaw.childCount; i++)
        {
            var player = contentTransRaw.GetChild(i).GetComponent<Training.DraggableRawPlayerTr>().Player;
            paneRawPlayers.Add(player);
        }
        dic.Add(0, paneRawPlayers);
        for (int i = 0; i < MAX_PLACES; i++)
        {
            Transform contentTransPlace = paneTrainPlaceRTfs[i].Find("ScrollTrain").Find("Viewport").Find("Content");
            List<Player> paneTrainPlayers = new List<Player>();
            for (int j = 0; j < contentTransPlace.childCount; j++)
            {
                var player = contentTransPlace.GetChild(j).GetComponent<Training.DraggableRawPlayerTr>().Player;
                paneTrainPlayers.Add(player);
            }
            dic.Add(i + 1, paneTrainPlayers);
        }

        trainingPlayers[operateDay] = dic;
    }
    public void SetTrainingData(int placeId)
    {
        int index = placeId - 1; // 0オリジン
        Dropdown ddSelectTraining
            = paneTrainPlaceRTfs[index].Find("SelectTraining").GetComponent<Dropdown>();
        // Dropdown value 0 means no plan; any other value indexes script.TrainingList directly.
        // The choice stays in tmpTrainingPlans until SetTrainingDatasFromTmp copies it to
        // GameData.
        if (ddSelectTraining.value > 0)
        {
            // TrainingStrategyをセットする
            Training.SelectTrainingScript script
                = paneTrainPlaceRTfs[index].Find("SelectTraining").GetComponent<Training.SelectTrainingScript>();
            tmpTrainingPlans[placeId] = script.TrainingList[ddSelectTraining.value];
        }
        else
        {
            tmpTrainingPlans[placeId] = null;
        }
    }

    // 練習リーダーの設定データを保持する
    public void SetLeaderData(int placeId)
    {
        int index = placeId - 1;
        // The leader is held in tmp like the plan. Only players whose TrainingDic places them here
        // on operateDay have their leader match refreshed.
        Person tmpLeader = paneTrainPlaceRTfs[index].Find("SelectLeader").GetComponent<SelectLeaderScript>().GetSelectedLeader();
        tmpTrainingLeaders[placeId] = tmpLeader;

        // 練習生のリーダー再設定後表示更新
        foreach (var playerGo in rawPlayers)
        {
            if (playerGo.GetComponent<Training.DraggableRawPlayerTr>().Player.TrainingDic.ContainsKey(operateDay)
                && playerGo.GetComponent<Training.DraggableRawPlayerTr>().Player.TrainingDic[operateDay] == placeId)
            {
                playerGo.GetComponent<Training.DraggableRawPlayerTr>().SetLeadersMatch(tmpLeader);
            }
        }
    }

    // 一時保持している練習とリーダーを練習データに反映する
    public void SetTrainingDatasFromTmp()
    {
        // Only places that have an entry in the tmp dictionaries are copied, so a place without
        // one keeps its stored plan or leader, while a null entry clears it.
        for (int i = 1; i <= MAX_PLACES; i++)
        {
            if (tmpTrainingPlans.ContainsKey(i))
            {
                GameData.TrainingPlans[operateDay][i] = tmpTrainingPlans[i];
            }
            if (tmpTrainingLeaders.ContainsKey(i))
            {
                GameData.TrainingLeaders[operateDay][i] = tmpTrainingLeaders[i];
            }
        }
    }

    // 練習画面をクリックした時の処理
    public void OnTrainPanelClicked()
    {
        this.transform.Find("PaneInfo").gameObject.SetActive(false);
        // PaneManager is hidden only in Full mode; the other panels are always hidden.
        if (this.transform.Find("PaneManager").GetComponent<PaneManagerScript>().Mode == PaneManagerScript.MODE.Full)
        {
            this.transform.Find("PaneManager").gameObject.SetActive(false);
        }
        this.transform.Find("PaneTrainingInfo").gameObject.SetActive(false);
        this.transform.Find("PaneSchool").gameObject.SetActive(false);
        this.transform.Find("PaneSchoolList").gameObject.SetActive(false);
    }

    // 「試合を申し込む」ボタンのクリックイベント
    public void OnBtnRequestGame()
    {
        OnTrainPanelClicked();

        handObjects[0].SetActive(false);

        int lotteryTurn = GameData.GetLotteryTurn();
        // Practice games are refused in this order: when the lottery turn falls within the next
        // seven turns (except in months 2, 7 and 9), in week 3 of November, in December and
        // January, at the yearly cap MAX_TEST_GAME, with fewer than nine healthy players, or when
        // next week is already booked. Only then is the school list for the school's StateId
        // shown.
        if (lotteryTurn >= GameData.NowTurn
            && lotteryTurn <= GameData.NowTurn + 7
            && GameData.NowMonth != 2
            && GameData.NowMonth != 7
            && GameData.NowMonth != 9)
        {
            // 大会が入っていると試合申込できないのでエラー
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "練習試合", "大会が近いので、練習試合はできません。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return;
        }
        if (GameData.NowMonth == 11 && GameData.NowWeek == 3)
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "練習試合", "冬が近いので、今申し込んでも練習試合はできません。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return;
        }
        if (GameData.NowMonth == 12 || GameData.NowMonth == 1)
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "練習試合", "冬場は練習試合できません。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return;
        }
        // 年間の練習試合数のチェック
        if (GameData.GetMySchool().CountYearTrainGame >= GameData.MAX_TEST_GAME)
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "練習試合", "今年は十分練習試合しました。年間１０試合を超えて練習試合はできません。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return;
        }
        if (CountHealthPlayer() < 9)
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "練習試合", "ケガ人だらけでメンバーが足りず、試合ができません。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return;
        }

        if (GameData.ExistGameScheduleNextWeek(GameData.NowTurn))
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "練習試合", "来週は既に予定が入っています。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
            return;
        }

        PaneSchoolListScript paneSchoolList = this.transform.Find("PaneSchoolList").GetComponent<PaneSchoolListScript>();
        paneSchoolList.SetSoundConfig();
        paneSchoolList.gameObject.SetActive(true);
        paneSchoolList.ShowSchoolList(GameData.GetMySchool().StateId, true);
        paneSchoolList.SetSubText("練習試合を申し込む学校を選んでください。");
    }

    // ロードボタン
    public void OnBtnLoadTraining()
    {
        // The advice appears only until its flag is set; the file panel then opens either way, in
        // training load mode.
        if (!ConfigData.GetAdviceFlag(ConfigData.AdviceKey.LoadTraining))
        {
            ShowLoadTrainingAdvice();
        }
        var panelFile = this.transform.Find("PaneFile").gameObject;
        panelFile.GetComponent<PaneFileScript>().Show();
        panelFile.GetComponent<PaneFileScript>().InitTrainLoadMode();
    }

    // コピーボタン
    public void OnBtnCopyTraining()
    {
        // Copying is refused on days before today; otherwise Yes in the confirmation box calls
        // CopyTraining.
        if (operateDay < GameData.NowDayInWeek)
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", "過去日では、練習スケジュールのコピーはできません。", null, null, null, new UnityEngine.Events.UnityAction(NoFunction), false, "Ok", true, false);
        }
        else
        {
            this.transform.GetComponent<Main>().ModalPanel.MessageBox(null, "", "前日の練習スケジュールをコピーしますか？", new UnityEngine.Events.UnityAction(CopyTraining), new UnityEngine.Events.UnityAction(NoFunction), null, null, false, "YesNo", true, false);
        }
    }
}
