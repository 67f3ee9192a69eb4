/*
 * Shows one-time advice messages and runs the daily random checks of the training screen. Each
 * Show…Advice method first marks its ConfigData advice flag as shown, then loads parallel speaker
 * and message arrays into the PaneEventMessageScript on the "PaneEventMessage" child and opens it.
 * The Check… methods roll UnityEngine.Random against player stats from GameData, change those
 * players directly, and return who was affected. They also store the affected people in the shared
 * eventPersonList or recoverPlayerList fields. CheckMondayEvent and CheckChangeStyleEvent do not
 * show anything themselves; they set eventMessageListener for the caller to invoke when they
 * return true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;
using Training;

/// <summary>
/// 練習画面を制御するスクリプトです。
/// </summary>
public partial class TrainingSceneScript : MonoBehaviour
{
    /// <summary>
    /// 先週からの連絡メッセージを確認する
    /// </summary>
    /// <returns></returns>
    private bool CheckMondayEvent()
    {
        // Cleared first so that a false return never leaves the callback from an earlier check
        // behind.
        this.eventMessageListener = null;
        // Only Monday (day 1) runs this check; every other day returns false at once.
        if (GameData.NowDayInWeek != 1)
        {
            return false;
        }

        foreach (Player player in GameData.GetMyPlayers())
        {
            // A player with any pending challenge (batter type, arm angle or bat hand) gets the
            // completion event, and the first one found ends the loop. The cast means every entry
            // of GetMyPlayers is expected to be a Pitcher.
            if (player.ChallangingBatterType != Player.BatterType.NONE || ((Pitcher)player).ChallangingArmAngleId != 0 || player.ChallangingBatHand > 0)
            {
                this.eventPersonList = new List<Person>();
                this.eventPersonList.Add(player);
                this.eventMessageListener = new UnityAction(this.CompleteChangeStyle);
                return true;
            }
        }

        // Range(0, 4) yields 0 to 3, so a Monday with no pending challenge tries a new style
        // change one time in four.
        if (UnityEngine.Random.Range(0, 4) == 1)
        {
            return this.CheckChangeStyleEvent();
        }
        return false;
    }

    /// <summary>
    /// Returns the first player in GetMyPlayers order whose GrowingCategory is above zero, or null
    /// when none is growing.
    /// </summary>
    private Player GetSpecialGrowingPlayer()
    {
        foreach (Player player in GameData.GetMyPlayers())
        {
            if (player.GrowingCategory > 0)
            {
                return player;
            }
        }
        return null;
    }

    private void ShowMultiSelectAdvice()
    {
        // The flag is set before the dialog opens, so the tip counts as shown even if the dialog
        // is closed early.
        ConfigData.AdviceFlags[ConfigData.AdviceKey.MultiSelect] = true;
        // The two lists are filled in step, one Support speaker added for each message, so their
        // arrays have equal length.
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        var message = "練習画面では、マウスの範囲選択やCTRLを押しながら生徒を選ぶことで、複数選択もできます。";
        messages.Add(message);

        // Starts at the first message. Speakers, messages, a null back handler and NoFunction as
        // end handler are set before ShowMessage opens the pane.
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(this.NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }

    private void ShowLoadTrainingAdvice()
    {
        ConfigData.PutAdviceFlag(ConfigData.AdviceKey.LoadTraining, true);
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        var message = "【練習ロード】で過去のセーブデータから「練習スケジュールだけ」ロードする事ができます。";
        messages.Add(message);
        // Each of the three messages gets its own Support entry so the speaker array keeps pace
        // with the message array.
        messengers.Add(GameData.Support);
        messages.Add("例えば、大会中に練習スケジュールを変更して、大会後にまた以前のスケジュールで練習させたい時などに有効です。");
        messengers.Add(GameData.Support);
        messages.Add("ただし、他の学校や未来日のセーブデータは使えません。");

        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(this.NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }

    private void ShowTrainingInfoButtonAdvice()
    {
        ConfigData.AdviceFlags[ConfigData.AdviceKey.TrainingInfoButton] = true;
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        var message = "練習セレクトボックスの隣の虫眼鏡（i）マークから練習情報が見られます。練習の効果や難易度、選んだ練習に必要なリーダー能力などが確認できます。";
        messages.Add(message);
        messengers.Add(GameData.Support);
        messages.Add("練習リーダーを選択済みなら、リーダーの情報も見られますよ。");

        messengers.Add(GameData.Support);
        messages.Add("こういったアドバイスが必要なければ、右上メニューから「設定」でオフにすることができます。");

        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        // The end handler hides handObjects[7], which is switched on below once the dialog is
        // open, so the pointer shows only while this advice is on screen.
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => { this.handObjects[7].SetActive(false); };
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
        this.handObjects[7].SetActive(true);
    }

    private void ShowRustyAdvice()
    {
        ConfigData.PutAdviceFlag(ConfigData.AdviceKey.Rusty, true);
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        var message = "休憩を取ると能力が一時的に落ちますが、その後練習すると練習内容に関わらず、急速に回復します。大体、２日休んだ分は１日で取り返せます。 ";
        messages.Add(message);
        messengers.Add(GameData.Support);
        messages.Add("ただし、この急回復の対象は身体能力（体力・筋力・肩・走力）だけで、例えば打撃技術が落ちたら打撃練習で回復させるしかありません。");

        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(this.NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }

    private void ShowTrainingGameAdvice()
    {
        ConfigData.PutAdviceFlag(ConfigData.AdviceKey.TrainingGame, true);
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        var message = "そろそろレギュラーメンバーには実戦経験を積ませた方がいいですね。よその高校に練習試合申し込みをしてはいかがでしょうか";
        messages.Add(message);

        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(this.NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
        // Moves handObjects[0] to the fixed local position (734, 235) and shows it; nothing in
        // this method hides it again.
        this.handObjects[0].transform.localPosition = new Vector2(734f, 235f);
        this.handObjects[0].SetActive(true);
    }

    private void ShowSpecialGrowingAdvice()
    {
        ConfigData.AdviceFlags[ConfigData.AdviceKey.SpecialGrowing] = true;
        var messages = new List<string>();
        var messengers = new List<Person>();
        // The method reads player without a null check, so it must only be called when
        // GetSpecialGrowingPlayer finds a growing player.
        var player = this.GetSpecialGrowingPlayer();
        messengers.Add(GameData.Support);
        // GrowingCategory is turned into a TrainingStrategy.Category through Enum.ToObject and
        // then into its display name for the message.
        var name = TrainingStrategy.CategoryToString((TrainingStrategy.Category)Enum.ToObject(typeof(TrainingStrategy.Category), player.GrowingCategory));
        var message = player.NameFirst + "君の" + name + "が急激に伸びています。急成長中の生徒がいたら、集中して同じ種類の練習をさせるのもいいですね。";
        messages.Add(message);

        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(this.NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
        // Opens the growing player's dialog in FIELDER mode next to the advice so the player can
        // see the rising stat.
        PanePlayerDialogs.Instance.ShowDialog(player, true, PanePlayerDialogMode.FIELDER, null, true);
    }


    private void ShowSpecialTrainingAdvice()
    {
        ConfigData.AdviceFlags[ConfigData.AdviceKey.SpecialTraining] = true;
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        var message = "なお、ライバル校対策やチームスキルの効果は、今の最上級生が卒業するとなくなります。";
        messages.Add(message);

        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(this.NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }

    private void ShowLeaderAdvice()
    {
        ConfigData.AdviceFlags[ConfigData.AdviceKey.Leader] = true;
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add("練習リーダーがいれば大抵の場合練習効果が高くなります。でも例外もあります。");
        messengers.Add(GameData.Support);
        messages.Add("例えば、守備練習をする際、リーダーの守備技術が練習メンバーのそれより低い場合です。その場合はリーダーなしの方が練習効果は高まります。");
        messengers.Add(GameData.Support);
        messages.Add("しかし、リーダーの人間性が高ければ練習メンバー同士のトラブルも減り、やる気が持続するので、やはりリーダーがいてよい事の方が多いですね。");
        messengers.Add(GameData.Support);
        messages.Add("また、リーダーと練習メンバーの性格的な相性もありますが、それを説明すると長くなるのでヘルプで確認してください。");
        messengers.Add(GameData.Support);
        messages.Add("こういったゲーム中のアドバイスが必要なければ、右上メニューから「設定」でオフにすることができます。");


        // The component is looked up once here and reused for the same setup steps as the methods
        // above.
        PaneEventMessageScript messageScript = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        messageScript.MessageIndex = 0;
        messageScript.Messengers = messengers.ToArray();
        messageScript.Messages = messages.ToArray();
        messageScript.MessageBackEvent = null;
        messageScript.MessageEndEvent = new UnityAction(this.NoFunction);
        messageScript.ShowMessage(true);
    }

    private void ShowGameEnergyAdvice()
    {
        ConfigData.PutAdviceFlag(ConfigData.AdviceKey.GameEnergy, true);
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add("大会では、勝ち進むほど日程が詰まっていき、体力の回復が間に合わなくなります。");
        messengers.Add(GameData.Support);
        messages.Add("疲労している生徒はなかなかパフォーマンスが発揮できず、足も遅くなったりするので気を付けてください。");

        PaneEventMessageScript messageScript = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        messageScript.MessageIndex = 0;
        messageScript.Messengers = messengers.ToArray();
        messageScript.Messages = messages.ToArray();
        messageScript.MessageBackEvent = null;
        messageScript.MessageEndEvent = new UnityAction(this.NoFunction);
        messageScript.ShowMessage(true);
    }

    private void ShowEnergyAdvice()
    {
        ConfigData.AdviceFlags[ConfigData.AdviceKey.Energy] = true;
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add("体力はこのゲームではかなり重要な要素です。練習をしても試合をしても体力は減っていき、極端に減るとケガをするので、常に余裕をもって練習させましょう。");
        messengers.Add(GameData.Support);
        messages.Add("体力の最大値はランニングの他ダッシュやテニスボールノックなどの練習で上がっていくので、最大体力の少ない生徒は、最初に地道にランニングさせるのが定石です。");
        messengers.Add(GameData.Support);
        messages.Add("目安として、体力90くらいまで上がれば、安心して練習できるでしょう。");

        PaneEventMessageScript messageScript = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        messageScript.MessageIndex = 0;
        messageScript.Messengers = messengers.ToArray();
        messageScript.Messages = messages.ToArray();
        messageScript.MessageBackEvent = null;
        messageScript.MessageEndEvent = new UnityAction(this.NoFunction);
        messageScript.ShowMessage(true);
    }

    private void ShowMotivationIconAdvice()
    {
        ConfigData.PutAdviceFlag(ConfigData.AdviceKey.IconMotivation, true);
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add("このボタンを押すことで、生徒の現在のやる気を簡単に確認できます。\n炎のアイコンが大きいほどやる気があります。");

        PaneEventMessageScript messageScript = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        messageScript.MessageIndex = 0;
        messageScript.Messengers = messengers.ToArray();
        messageScript.Messages = messages.ToArray();
        messageScript.MessageBackEvent = null;
        messageScript.MessageEndEvent = new UnityAction(this.NoFunction);
        messageScript.ShowMessage(true);
    }

    private void ShowHeartIconAdvice()
    {
        ConfigData.PutAdviceFlag(ConfigData.AdviceKey.IconHeart, true);
        var messages = new List<string>();
        var messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add("このボタンを押すことで、練習リーダーと生徒の相性を確認できます。\n赤いハートが出ているときは相性がよく、青いハートでは相性がよくありません。");
        messengers.Add(GameData.Support);
        messages.Add("練習リーダーの人間性が高ければ、多少相性が悪くても生徒をまとめあげる事はできるのですが。");

        PaneEventMessageScript messageScript = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        messageScript.MessageIndex = 0;
        messageScript.Messengers = messengers.ToArray();
        messageScript.Messages = messages.ToArray();
        messageScript.MessageBackEvent = null;
        messageScript.MessageEndEvent = new UnityAction(this.NoFunction);
        messageScript.ShowMessage(true);
    }

    private bool CheckChangeStyleEvent()
    {
        // A fresh list replaces any people kept from an earlier event.
        this.eventPersonList = new List<Person>();
        var candidates = new List<Player>();
        // Half of all calls skip the search, leave candidates empty and so return false.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            foreach (Player player in GameData.GetMyPlayers())
            {
                ((Pitcher)player).IsTrainingShadowPitching = false;
                // Every player's IsTrainingShadowPitching was reset just above. Only players with
                // no pending batter-type or arm-angle challenge are weighed here; a pending
                // bat-hand challenge does not exclude them.
                if (player.ChallangingBatterType == Player.BatterType.NONE && ((Pitcher)player).ChallangingArmAngleId == 0)
                {
                    // Base weight is Idea minus 3. Character 2 adds 2 and Character 3 adds 1.
                    int weight = player.Idea - 3;
                    if (player.Character == 2)
                    {
                        weight += 2;
                    }
                    else if (player.Character == 3)
                    {
                        weight++;
                    }

                    // For each day from 1 to DATE_NUM, the player's place in that day's plan adds
                    // 6 if it holds ShadowPitching. That day also marks the player as shadow
                    // pitching.
                    for (int day = 1; day <= DATE_NUM; day++)
                    {
                        if (player.TrainingDic.ContainsKey(day))
                        {
                            int place = player.TrainingDic[day];
                            if (GameData.TrainingPlans[day][place] is ShadowPitching)
                            {
                                weight += 6;
                                ((Pitcher)player).IsTrainingShadowPitching = true;
                            }
                        }
                    }

                    // Range(0, 31) yields 0 to 30, so a weight of w succeeds w times in 31. For
                    // Idea 5, Character 2 and one shadow-pitching day, w = 5 - 3 + 2 + 6 = 10,
                    // giving a 10 in 31 chance. A weight of 0 or less never qualifies; 31 or more
                    // always does.
                    if (weight > UnityEngine.Random.Range(0, 31))
                    {
                        candidates.Add(player);
                    }
                }
            }
        }

        if (candidates.Count > 0)
        {
            // One candidate is picked uniformly from all who passed the roll.
            Pitcher candidate = (Pitcher)candidates[UnityEngine.Random.Range(0, candidates.Count)];
            // Arm angle changes (new id 1 to 4) when the candidate is shadow pitching, or four
            // times in five when TrainingPosition is 1.
            if ((candidate.TrainingPosition == 1 && UnityEngine.Random.Range(0, 5) != 0) || candidate.IsTrainingShadowPitching)
            {
                candidate.ChallangingArmAngleId = UnityEngine.Random.Range(1, 5);
            }
            else if (UnityEngine.Random.Range(0, candidate.BatHand + 3) == 0)
            {
                // The bat-hand branch is reached with chance 1 in (BatHand + 3), for example 1 in
                // 3 for BatHand 0 and 1 in 5 for BatHand 2. BatHand 2 then picks 11 or 10 evenly.
                // BatHand 1 picks 10 one time in three, else 12. Any other BatHand picks 11 two
                // times in three, else 12.
                if (candidate.BatHand == 2)
                {
                    if (UnityEngine.Random.Range(0, 2) == 1)
                    {
                        candidate.ChallangingBatHand = 11;
                    }
                    else
                    {
                        candidate.ChallangingBatHand = 10;
                    }
                }
                else if (candidate.BatHand == 1)
                {
                    if (UnityEngine.Random.Range(0, 3) == 0)
                    {
                        candidate.ChallangingBatHand = 10;
                    }
                    else
                    {
                        candidate.ChallangingBatHand = 12;
                    }
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 3) <= 1)
                    {
                        candidate.ChallangingBatHand = 11;
                    }
                    else
                    {
                        candidate.ChallangingBatHand = 12;
                    }
                }

            }
            else if (UnityEngine.Random.Range(0, 2) == 1)
            {
                // The rest shift the batter type by one step, up or down evenly, wrapping within 1
                // to 3, using GetHashCode as the enum's integer value. Going up, 3 wraps to 1 and
                // 2 becomes 3; going down, 1 wraps to 3 below.
                int type = candidate.GetBatterType().GetHashCode() == 3 ? 1 : candidate.GetBatterType().GetHashCode() + 1;
                candidate.ChallangingBatterType = (Player.BatterType)Enum.ToObject(typeof(Player.BatterType), type);
            }
            else
            {
                int type = candidate.GetBatterType().GetHashCode() == 1 ? 3 : candidate.GetBatterType().GetHashCode() - 1;
                candidate.ChallangingBatterType = (Player.BatterType)Enum.ToObject(typeof(Player.BatterType), type);
            }
            // The chosen pitcher is kept for the message, and the caller is expected to invoke
            // eventMessageListener to show it.
            this.eventPersonList.Add(candidate);
            this.eventMessageListener = new UnityAction(this.ShowChangeStyleMessage);
            return true;
        }
        // No candidate leaves no listener, so the caller has nothing to show.
        this.eventMessageListener = null;
        return false;
    }

    private Player CheckInjury(bool isFromGame)
    {
        // No injuries happen while a special or winter training is set.
        if (GameData.GetMySchool().SpecialTrainingId > 0 || GameData.GetMySchool().WinterTrainingId > 0)
        {
            return null;
        }

        foreach (Player player in GameData.GetMyPlayers())
        {
            // After a game every player is checked. On a training day only players with a place
            // above zero in today's plan are checked.
            if (isFromGame || (player.TrainingDic.ContainsKey(GameData.NowDayInWeek) && player.TrainingDic[GameData.NowDayInWeek] > 0))
            {
                // Energy as an integer percent of Toughness is compared with two Range(-8, 8)
                // rolls. Each roll is -8 to 7, so the sum is -16 to 14. A percent of 14 or more
                // never injures. For example, NowEnergy 5 and Toughness 100 give 5, which is
                // injured when the sum is 6 or more.
                if (player.NowEnergy * 100 / player.Toughness < UnityEngine.Random.Range(-8, 8) + UnityEngine.Random.Range(-8, 8))
                {
                    // With N = MAX_WEEK × 21, Range(3, N) gives 3 to N-1 and Range(1, N) gives 1
                    // to N-1. Their sum minus N lies between 4-N and N-2, and its absolute value
                    // plus 1 is a span from 1 to N-1. Because the two rolls cluster around N,
                    // short spans are the most likely.
                    player.InjurySpan = Math.Abs(UnityEngine.Random.Range(3, GameData.MAX_WEEK * 3 * 7) + UnityEngine.Random.Range(1, GameData.MAX_WEEK * 3 * 7) - GameData.MAX_WEEK * 3 * 7) + 1;
                    player.IsInjury = true;
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        // Half the time run speed drops by span/5 + 1 (span 12 gives 3). Otherwise
                        // strength and throw power each drop by span/10 + 1 (span 12 gives 2).
                        player.RunSpeed -= (player.InjurySpan / 5) + 1;
                    }
                    else
                    {
                        player.Strength -= (player.InjurySpan / 10) + 1;
                        player.ThrowPow -= (player.InjurySpan / 10) + 1;
                    }
                    // Only the first injured player is returned; later players are not rolled in
                    // this call.
                    return player;
                }
            }
        }
        return null;
    }

    private List<Person> CheckSpecialTrouble()
    {
        this.eventPersonList = new List<Person>();
        int winterTrainingWeight = 0;
        // Winter training raises both trouble thresholds by 5, making trouble more likely.
        if (GameData.GetMySchool().WinterTrainingId > 0)
        {
            winterTrainingWeight += 5;
        }

        foreach (Player player in GameData.GetMyPlayers())
        {
            // Range(0, 101) - 91 gives -91 to 9, or up to 14 during winter training. Both
            // thresholds are rolled for each player.
            int weight = UnityEngine.Random.Range(0, 101) - 91 + winterTrainingWeight;
            int otherWeight = UnityEngine.Random.Range(0, 101) - 91 + winterTrainingWeight;

            // The player's score is Humanity plus (Motivation - 40)/10 with integer division.
            // Humanity 3 and Motivation 60 give 5, which needs a roll of 96 or more outside
            // winter.
            if (player.Humanity + ((player.Motivation - 40) / 10) <= weight)
            {
                // The manager's Humanity is added to the pair's score, so a high value makes the
                // pair condition harder to meet.
                int managerHumanity = GameData.GetManager().Humanity;
                foreach (Player otherPlayer in GameData.GetMyPlayers())
                {
                    // The inner loop also visits the player itself, but a Character difference of
                    // 0 never equals 2, so a player cannot pair with itself.
                    if (otherPlayer.Humanity + ((otherPlayer.Motivation - 40) / 10) + player.Humanity + managerHumanity < weight + otherWeight && Math.Abs(otherPlayer.Character - player.Character) == 2)
                    {
                        // The first matching pair ends the search, and each of the two loses 5
                        // motivation.
                        this.eventPersonList.Add(player);
                        this.eventPersonList.Add(otherPlayer);
                        player.Motivation -= 5;
                        otherPlayer.Motivation -= 5;
                        return this.eventPersonList;
                    }
                }
            }
        }
        return this.eventPersonList;
    }

    private List<Person> CheckTrouble()
    {
        this.eventPersonList = new List<Person>();

        if (GameData.GetMySchool().SpecialTrainingId > 0 || GameData.GetMySchool().WinterTrainingId > 0)
        {
            // During special or winter training only the simpler team-wide trouble check runs, and
            // yesterday's leaders are ignored.
            return this.CheckSpecialTrouble();
        }

        // Trouble is judged on yesterday's plan, and Monday (day 1) wraps back to day 7.
        var yesterday = GameData.NowDayInWeek == 1 ? 7 : GameData.NowDayInWeek - 1;
        for (int i = 1; i <= TrainingSceneScript.MAX_PLACES; i++)
        {
            // Places are 1 to MAX_PLACES. A leader is checked against each player who trained at
            // that place yesterday.
            var leader = GameData.TrainingLeaders[yesterday][i];
            if (leader != null)
            {
                foreach (Player player in GameData.GetMyPlayers())
                {
                    if (player.TrainingDic.ContainsKey(yesterday) && player.TrainingDic[yesterday] == i)
                    {

                        // A Character gap of exactly 2 counts as a bad partner; it both qualifies
                        // the pair and adds 2 to their score below.
                        int badPartner = Math.Abs(leader.Character - player.Character) == 2 ? 2 : 0;
                        // Besides the bad-partner case, only a leader-minus-player Character
                        // difference of -1 or 3 can lead to leader trouble.
                        if (leader.Character - player.Character == -1 || leader.Character - player.Character == 3 || badPartner > 0)
                        {
                            // The roll is two Range(1, 22) values (1 to 21 each) minus 21, so -19
                            // to 21. The leader's Humanity counts double. Leader 3, player 2 and
                            // bad partner 2 give 6 + 2 + 2 = 10, so trouble happens on a roll of
                            // 11 or more.
                            if (leader.Humanity * 2 + player.Humanity + badPartner < UnityEngine.Random.Range(1, 22) + UnityEngine.Random.Range(1, 22) - 21)
                            {
                                this.eventPersonList.Add(leader);
                                this.eventPersonList.Add(player);
                                // Only the player loses motivation here (10). The leader is listed
                                // but unchanged.
                                player.Motivation -= 10;
                                return this.eventPersonList;
                            }
                        }
                    }
                }
            }
        }
        foreach (Player player in GameData.GetMyPlayers())
        {
            // Player-to-player stage. weight is -10 to 8, and otherWeight is -10 to 9 because its
            // second roll uses Range(0, 11). Both are rolled for every player, even one with no
            // plan yesterday.
            int weight = UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 10) - 10;
            int otherWeight = UnityEngine.Random.Range(0, 10) + UnityEngine.Random.Range(0, 11) - 10;
            if (player.TrainingDic.ContainsKey(yesterday))
            {
                var place = player.TrainingDic[yesterday];
                // Only a player whose Humanity is at or below weight can start trouble.
                if (player.Humanity <= weight)
                {
                    // The leader at the player's place lends Humanity to the pair's score; an
                    // empty place adds 0.
                    var leader = GameData.TrainingLeaders[yesterday][place];
                    int leaderHumanity = 0;
                    if (leader != null)
                    {
                        leaderHumanity = leader.Humanity;
                    }
                    foreach (Player otherPlayer in GameData.GetMyPlayers())
                    {
                        // Only players at the same place yesterday can pair, and the player itself
                        // is excluded by the Character-gap test below.
                        if (otherPlayer.TrainingDic.ContainsKey(yesterday) && otherPlayer.TrainingDic[yesterday] == place)
                        {
                            if (otherPlayer.Humanity + player.Humanity + leaderHumanity < weight + otherWeight && Math.Abs(otherPlayer.Character - player.Character) == 2)
                            {
                                // The first pair ends the check, and both lose 5 motivation.
                                this.eventPersonList.Add(player);
                                this.eventPersonList.Add(otherPlayer);
                                player.Motivation -= 5;
                                otherPlayer.Motivation -= 5;
                                return this.eventPersonList;
                            }
                        }
                    }
                }
            }
        }
        // An empty list means no trouble today.
        return this.eventPersonList;
    }

    private List<Player> CheckRecovery()
    {
        // recoverPlayerList is shared with CheckReturnClub, so each call replaces the list the
        // other returned.
        this.recoverPlayerList = new List<Player>();
        foreach (Player player in GameData.GetMyPlayers())
        {
            // An injured player whose InjurySpan has reached zero or below is healed and reported.
            if (player.IsInjury && player.InjurySpan <= 0)
            {
                player.IsInjury = false;
                this.recoverPlayerList.Add(player);
            }
        }
        return this.recoverPlayerList;
    }

    private List<Player> CheckReturnClub()
    {
        this.recoverPlayerList = new List<Player>();
        foreach (Player player in GameData.GetMyPlayers())
        {
            // Range(0, 55) yields 0 to 54, so a player who has quit returns with chance Motivation
            // in 55. Motivation 22 gives 40%, and 55 or more always returns.
            if (player.IsSabotage && UnityEngine.Random.Range(0, 55) < player.Motivation)
            {
                player.IsSabotage = false;
                this.recoverPlayerList.Add(player);
            }
        }
        return this.recoverPlayerList;
    }

    private void ShowSaveDialog()
    {
        // The file pane is shown and switched to save mode before the same handler as the save
        // button runs.
        var paneFile = this.transform.Find("PaneFile").gameObject;
        paneFile.GetComponent<PaneFileScript>().Show();
        paneFile.GetComponent<PaneFileScript>().InitSaveMode();
        this.OnBtnSaveClick();
    }

    /// <summary>
    /// 育成1ヶ月体験モードが終盤になったら強制的に終了させるための判定を無視する。
    /// </summary>
    private void IgnoreTrialEndCheck()
    {
        // The flag is set before BtnNextClick runs, so it is already in place when the advance
        // over advanceDates.GetRange() starts.
        this.isIgnoreTrialEndCheck = true;
        this.BtnNextClick(this.advanceDates.GetRange());
    }
}
