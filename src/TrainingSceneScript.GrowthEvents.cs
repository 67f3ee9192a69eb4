/*
 * Runs the training scene's story events and applies their results. It covers a pitcher's
 * form-change challenge, the special and winter training dispatch, the conditioning session, the
 * draft announcement, item donations and an offer to drop a redundant pitch. Every display step
 * fills two parallel lists of speakers and lines, resets the PaneEventMessage panel's index,
 * assigns both arrays, sets its back and end callbacks, then calls a Show method. The end
 * callbacks chain the steps, such as ShowItemEventMessage to GetNewItem, and
 * ShowDiscardSpecialBallMessage to the second message and then DiscardSpecialBall. The shared
 * state is the eventPersonList and newItems fields, the GameData globals and the pitcher's
 * Challanging fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public partial class TrainingSceneScript : MonoBehaviour
{
    /// <summary>
    /// 「フォーム変更」イベント開始時の監督の台詞を表示
    /// </summary>
    private void StartChangeStyle()
    {
        // messengers and messages are parallel arrays: entry i of messengers speaks entry i of
        // messages, so they are always added in pairs.
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        // The event subject in eventPersonList[0] is cast straight to Pitcher, so the form-change
        // event expects a pitcher there.
        Pitcher pitcher = (Pitcher)this.eventPersonList[0];
        messengers.Add(GameData.GetManager());
        string managerMessage = "よし、まずはやってみろ。";
        // Option 1 is the refusal: the manager talks the player out of it and all four challenge
        // fields are cleared, so CompleteChangeStyle later finds no challenge and none of its
        // three branches runs.
        if (this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().GetSelectedOption() == 1)
        {
            managerMessage = "新しい事への挑戦と言えば聞こえは良い、が、" + pitcher.NameFirst + "は「安直な寄り道」をしようとしていないか？ ";
            managerMessage += "自分の持ち味を信じてブレずに努力するのも勇気だぞ。";
            pitcher.ChallangingArmAngleId = 0;
            pitcher.ChallangingArmAngleTurn = 0;
            pitcher.ChallangingBatterType = Player.BatterType.None;
            pitcher.ChallangingBatHand = 0;
        }
        else
        {
            // Accepting only stamps the current turn; the target hand, batter type or angle
            // already stored on the pitcher stays as it is.
            pitcher.ChallangingArmAngleTurn = GameData.NowTurn;
        }
        messages.Add(managerMessage);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        // NoFunction as the end event means nothing is chained after this single line.
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }
    /// <summary>
    /// 「フォーム変更」イベント終了時の結果を反映
    /// </summary>
    private void CompleteChangeStyle()
    {
        // Only one challenge is resolved, checked in priority order: batting hand first, then
        // batter type, then arm angle.
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        Pitcher pitcher = (Pitcher)this.eventPersonList[0];
        string resultMessage = "";
        string pitcherMessage = "";
        if (pitcher.ChallangingBatHand != 0)
        {
            // Unity's int Random.Range excludes its upper bound, so meetDiff is -7..6 and the
            // values 0..6 (7 of 14) succeed.
            int meetDiff = UnityEngine.Random.Range(-7, 7);
            if (meetDiff >= 0)
            {
                // The previous values must be read before BatHand and SkillBat change, because the
                // summary below compares against them.
                int previousBathand = pitcher.BatHand;
                int previousMeet = pitcher.GetMeet();
                int previousLongHit = pitcher.GetLongHit();
                // ChallangingBatHand holds the target hand offset by 10, so subtracting 10 gives
                // the hand; for example 11 becomes 1.
                pitcher.BatHand = pitcher.ChallangingBatHand - 10;
                resultMessage += GameDictionalies.GetHandStr(pitcher.BatHand) + "打ち、どうやらいけそうだ…。";
                //今は、元の利き腕を捨てる変更のみ対応
                if (previousBathand != 2)
                {
                    // Unless the old hand was 2, SkillBat falls by 7 - meetDiff: meetDiff 0 costs
                    // 7 and meetDiff 6 costs 1.
                    pitcher.SkillBat += meetDiff - 7;
                }
                // Switching to hand 0 adds 3 to SkillLongHit.
                if (pitcher.BatHand == 0)
                {
                    resultMessage += "ボールを強く叩けてる。\n";
                    pitcher.SkillLongHit += 3;
                }
                else
                {
                    resultMessage += "\n";
                }
                // Moving from hand 2 to hand 1 adds 2 to SkillBat instead of the penalty above.
                if (previousBathand == 2 && pitcher.BatHand == 1)
                {
                    pitcher.SkillBat += 2;
                }
                //スキルの上下に関するメッセージ
                resultMessage = "ミート " + SkillUpDownStr(previousMeet, pitcher.GetMeet()) + "／長打力 " + SkillUpDownStr(previousLongHit, pitcher.GetLongHit()) + "\n" + resultMessage;

                // The draw is 0..3, turned into a BatterType; a draw equal to None or to the
                // current type leaves the type unchanged.
                int batTypePersent = UnityEngine.Random.Range(0, 4);//ランダムで0~3までのバッタータイプを取る。
                Player.BatterType batTyoeEnum = (Player.BatterType)System.Enum.ToObject(typeof(Player.BatterType), batTypePersent);
                //Noneでない、かつバッタータイプに変更点があるなら
                if (batTyoeEnum != Player.BatterType.None && batTyoeEnum != pitcher.GetBatterType())
                {
                    pitcher.SetBatterType(batTyoeEnum);
                    resultMessage += "なんだか、" + GameDictionalies.GetBatterTypeStr(pitcher.GetBatterType()) + "みたいな打球になったぞ…！";
                }
            }
            else
            {
                // On failure (meetDiff -7..-1) the hand and all skills stay as they were.
                resultMessage += "やっぱり、利き腕の変更なんてそう簡単に身につくもんじゃないか…。";
            }
        }
        else if (pitcher.ChallangingBatterType != Player.BatterType.None)
        {
            // Meet and long hit are captured before any change so the summary line can show the
            // difference.
            int nowMeet = pitcher.GetMeet();
            int nowLongHit = pitcher.GetLongHit();
            // The roll is -7..6: 1..6 adopts the type and adds the roll to SkillBat; -7..-5
            // abandons it; -4..0 adopts it with SkillBat falling by up to 4.
            int batTypePersent = UnityEngine.Random.Range(-7, 7);
            if (batTypePersent > 0)
            {
                resultMessage += "このフォーム…いいかも。\n";
                pitcher.SkillBat += batTypePersent;
                pitcher.SetBatterType(pitcher.ChallangingBatterType);
                resultMessage = "ミート " + SkillUpDownStr(nowMeet, pitcher.GetMeet()) + "／長打力 " + SkillUpDownStr(nowLongHit, pitcher.GetLongHit()) + "\n" + resultMessage;
                resultMessage += "俺は" + GameDictionalies.GetBatterTypeStr(pitcher.GetBatterType()) + "になる…！";
            }
            else if (batTypePersent <= -5)
            {
                // On abandonment no skill or type changes and only the text is built.
                resultMessage += "このフォーム…ダメかも。\n…やっぱり戻すか。";
                resultMessage += GameDictionalies.GetBatterTypeStr(pitcher.GetBatterType()) + "に徹するか…。";
                pitcher.ChallangingBatterType = Player.BatterType.None;
            }
            else
            {
                resultMessage += "このフォーム…こんなもんかなあ。\n";
                // The roll here is -4..0, so SkillBat drops or stays the same.
                pitcher.SkillBat += batTypePersent;
                pitcher.SetBatterType(pitcher.ChallangingBatterType);
                resultMessage = "ミート " + SkillUpDownStr(nowMeet, pitcher.GetMeet()) + "／長打力 " + SkillUpDownStr(nowLongHit, pitcher.GetLongHit()) + "\n" + resultMessage;
                resultMessage += "これで" + GameDictionalies.GetBatterTypeStr(pitcher.GetBatterType()) + "になれればいいんだけど…。";
            }
        }
        else if (pitcher.ChallangingArmAngleId != 0)
        {
            // The target angle comes from converting the stored id to the ArmAngle enum.
            Pitcher.ArmAngle armAngle = (Pitcher.ArmAngle)System.Enum.ToObject(typeof(Pitcher.ArmAngle), pitcher.ChallangingArmAngleId);
            // The base roll is -12..4 plus SencePitch / 10 in integer division, so a SencePitch of
            // 45 adds 4.
            int diff = UnityEngine.Random.Range(-12, 5) + pitcher.SencePitch / 10;//感覚を小さく反映
            // These overrides replace the roll entirely, so SencePitch is ignored: ids 2 or 3 from
            // Over or Under roll -3..9, and other ids from Side or Quarter3 roll -10..2.
            if (pitcher.ChallangingArmAngleId == 2 || pitcher.ChallangingArmAngleId == 3)//新しいフォームが横投げ、スリークォータ系の時
            {
                if (pitcher.ArmAngleEnum == Pitcher.ArmAngle.Over || pitcher.ArmAngleEnum == Pitcher.ArmAngle.Under)//前までのフォームが上投げ、下投げ系だった場合
                {
                    diff = UnityEngine.Random.Range(-3, 10);//イメージに反してしっくりくる事があるかもしれないので、多少上に振る
                }
            }
            else
            {
                if (pitcher.ArmAngleEnum == Pitcher.ArmAngle.Side || pitcher.ArmAngleEnum == Pitcher.ArmAngle.Quarter3)//前までのフォームが横投げ、スリークォータ系だった場合
                {
                    diff = UnityEngine.Random.Range(-10, 3);//多少下に振る
                }
            }
            resultMessage += "フォーム変えて";
            // Only the text is chosen here: 2 or more reads as easier, -2 or less as worse, and
            // -1..1 as no change; diff is applied only if the change is accepted below.
            if (diff > 1)
            {
                resultMessage += "コントロールはしやすい気がする。";
            }
            else if (diff < -1)
            {
                resultMessage += "コントロールは悪くなった。\n";
            }
            else
            {
                resultMessage += "コントロールは大差なしか。\n";
            }
            // Enum.GetHashCode returns the underlying value for an int enum, so this compares the
            // target id with the current angle's id.
            bool armAngleUp = pitcher.ChallangingArmAngleId - (pitcher.ArmAngleEnum.GetHashCode()) > 0;
            // The new angle's effect is compared with the current one only for the speed text
            // here; the same difference also feeds the acceptance test.
            int armAngleEffect = DataCreater.CreateArmAngleEffect(armAngle);
            if (armAngleUp)
            {
                if (armAngleEffect - pitcher.GetNowArmAngleEffect() > 0)
                {
                    resultMessage += "球速は上がったが…";
                }
                else
                {
                    resultMessage += "球速上がるかと思ったのに…ダメだ。";
                }
            }
            else if (armAngleEffect - pitcher.GetNowArmAngleEffect() > 0)
            {
                resultMessage += "球速下がるかと思ったが…上がったぞ！";
            }
            else
            {
                resultMessage += "球速下がるのは覚悟してたが…";
            }
            //ガチャを引く候補一覧を作る
            List<SpecialBall> specialBallGachaList = DataCreater.CreateSpecialBallGacha((Pitcher.ArmAngle)System.Enum.ToObject(typeof(Pitcher.ArmAngle), pitcher.ChallangingArmAngleId));
            // CreateSpecialBallGacha must return at least one entry, since the index is used
            // below.
            int gachaIndex = UnityEngine.Random.Range(0, specialBallGachaList.Count);
            //素質的には1,1が一番高い時もある。そのくらいの確率にする。
            int gachaRank = Math.Max(UnityEngine.Random.Range(1, 3) + UnityEngine.Random.Range(1, 3) - 2, 1);
            // This is a random BallEnum value from 0 up to ShootSpecial inclusive, used only as
            // the fallback discard when the loop below picks none.
            int discardBall = UnityEngine.Random.Range(0, SpecialBall.BallEnum.ShootSpecial.GetHashCode() + 1);
            // gachaDiff scores the pitch changes for the acceptance test. The drawn rank is 1 with
            // 3/4 chance and 2 with 1/4, since two 1..2 draws minus 2 are clamped to at least 1.
            int gachaDiff = 0;
            // This is the pitcher's own copy of the drawn ball, or null when it is not held; both
            // branches below depend on that.
            SpecialBall gachaBall = pitcher.GetSpecialBall(specialBallGachaList[gachaIndex].SpecialBallEnum);
            SpecialBall discardSpecialBall = null;
            //現在の球で軌道が合わなくなったり、軌道が被る変化球を消す。フォーム変化前と（ガチャで出る球種と被る or 引いた球と被る or ストレート混合)
            foreach (SpecialBall ball in pitcher.SpecialBallList.Keys)
            {
                // Each held ball missing from the candidate list is picked with 4/5 chance, and
                // the first pick in key order ends the loop.
                if (!specialBallGachaList.Contains(ball) && UnityEngine.Random.Range(0, 5) >= 1) { discardSpecialBall = ball; break; }
            }
            if (discardSpecialBall == null)
            {
                // The fallback may return null when the pitcher lacks the random ball, in which
                // case nothing is discarded.
                discardSpecialBall = pitcher.GetSpecialBall((SpecialBall.BallEnum)System.Enum.ToObject(typeof(SpecialBall.BallEnum), discardBall));
            }
            if (gachaBall != null)
            {
                // For a held ball the score is the new rank minus the stored rank; for example,
                // rank 1 over a stored 2 gives -1.
                gachaDiff = gachaRank - pitcher.SpecialBallList[gachaBall];
                resultMessage += gachaBall.Name + "の投げ方が変わったけど精度" + gachaRank.ToString() + "てとこか…";
            }
            else
            {
                // A newly learned ball scores 5 plus its rank, so rank 1 gives 6.
                gachaDiff = 5 + gachaRank;
                resultMessage += "この投げ方だと" + specialBallGachaList[gachaIndex].Name + "が投げられる！";
            }
            // The detailed report is queued now, which frees resultMessage to hold only the
            // closing line set below.
            messengers.Add(pitcher);
            messages.Add(resultMessage);
            // A discard equal to the drawn ball is skipped here, since that ball is replaced
            // rather than lost; otherwise 5 plus its stored rank is subtracted.
            if (discardSpecialBall != null && discardSpecialBall != gachaBall)
            {
                gachaDiff -= 5 + pitcher.SpecialBallList[discardSpecialBall];
                string discardMessage = "でも、前と同じ感覚で" + discardSpecialBall.Name + "投げてもてんで入らなくなっちまうんだな…";
                messengers.Add(pitcher);
                messages.Add(discardMessage);
            }
            //監督が隠し球候補するため、テンポラリも加える
            int tempSkillHideBall = 0;
            // With 1/3 chance the manager suggests a hide-ball level of -2..2 (two 0..2 draws
            // minus 2); this only speaks, and the level is applied only on acceptance.
            if (UnityEngine.Random.Range(0, 3) == 1)
            {
                tempSkillHideBall = UnityEngine.Random.Range(0, 3) + UnityEngine.Random.Range(0, 3) - 2;
                if (tempSkillHideBall > pitcher.GetSpecialSkillValue(Player.Skill.HideBall))
                {
                    string managerMessage = "そのフォーム、球の出どころが見にくくなってるからいいと思うぞ。";
                    messengers.Add(GameData.GetManager());
                    messages.Add(managerMessage);
                }
                else if (tempSkillHideBall < pitcher.GetSpecialSkillValue(Player.Skill.HideBall))
                {
                    string managerMessage = "そのフォームだと、球の出どころが見やす過ぎるな。";
                    messengers.Add(GameData.GetManager());
                    messages.Add(managerMessage);
                }
            }
            // diffValue adds the change in angle score to the acceptance test.
            int diffValue = 0;
            // newAngleScore scores the new angle id and currentAngleScore the current angle, so
            // diffValue is new minus current. For example, new id 1 from Side gives 12 - 6 = 6.
            int newAngleScore = pitcher.ChallangingArmAngleId == 1 ? 12 : pitcher.ChallangingArmAngleId == 2 ? 6 : 0;
            int currentAngleScore = pitcher.ArmAngleEnum == Pitcher.ArmAngle.Under ? 12 : pitcher.ArmAngleEnum == Pitcher.ArmAngle.Side ? 6 : 0;
            diffValue = newAngleScore - currentAngleScore;
            // The change is accepted when control diff, speed-effect change, angle score, pitch
            // score and four times the hide-ball change sum to zero or more; for example 3 - 2 + 6
            // + 0 + 0 = 7 is accepted.
            if (diff + armAngleEffect - pitcher.GetNowArmAngleEffect() + diffValue
                + gachaDiff + ((tempSkillHideBall - pitcher.GetSpecialSkillValue(Player.Skill.HideBall)) * 4) >= 0)
            {
                // On acceptance the angle, the control skill and the new speed effect are all
                // committed.
                pitcher.ArmAngleEnum = armAngle;
                pitcher.SkillPitching += diff;
                pitcher.SetNowArmAngleEffect(armAngleEffect, false);
                // The detailed report was already queued above. Reassigning here only sets the
                // closing line appended after this branch.
                resultMessage = "よし、この新しい" + pitcher.ArmAngleStr + "で行こう！";
                //ガチャに失敗してもこの後で再度消す事ないし、当選しても消してるので、リセットか足すのみ可
                if (gachaBall != null)
                {
                    // The drawn ball is removed before the Add below, because Dictionary.Add
                    // throws on an existing key; this resets its rank to gachaRank.
                    pitcher.SpecialBallList.Remove(gachaBall);
                }
                if (discardSpecialBall != null && discardSpecialBall != gachaBall)
                {
                    pitcher.SpecialBallList.Remove(discardSpecialBall);
                }
                // The candidate from the list is stored with the drawn rank, whether it is new or
                // a replacement.
                pitcher.SpecialBallList.Add(specialBallGachaList[gachaIndex], gachaRank);
                if (tempSkillHideBall != pitcher.GetSpecialSkillValue(Player.Skill.HideBall))
                {
                    // The hide-ball skill is set only when the suggestion differs; with no
                    // suggestion, tempSkillHideBall stays 0.
                    pitcher.SetSpecialSkill(Player.Skill.HideBall, tempSkillHideBall);
                }
            }
            else
            {
                // ArmAngleEnum is unchanged in this branch, so ArmAngleStr still names the old
                // style.
                string beforeStyle = pitcher.ArmAngleStr;
                resultMessage = "元の" + beforeStyle + "戻すか…";
                // Range(0,100) is 0..99, so the setback chance is (35 - SencePitch)%; a SencePitch
                // of 20 gives 15%.
                if (UnityEngine.Random.Range(0, 100) + pitcher.SencePitch < 35)
                {
                    pitcherMessage = "あれ？\u3000うーん、元の投げ方もイマイチになったような…？";
                    // The pitching skill loses 3..10 and the speed effect loses half of that in
                    // integer division; a loss of 7 cuts the effect by 3.
                    int skillDowm = UnityEngine.Random.Range(3, 11);
                    pitcher.SkillPitching -= skillDowm;
                    pitcher.SetNowArmAngleEffect(pitcher.GetNowArmAngleEffect() - skillDowm / 2, false);
                }
            }
        }
        // The closing line is always queued, even when it is empty because no challenge was set.
        messengers.Add(pitcher);
        messages.Add(resultMessage);
        if (pitcherMessage.Length > 0)
        {
            messengers.Add(pitcher);
            messages.Add(pitcherMessage);
        }
        //投手用メッセージ
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
        // The dialog mode depends on whether the challenge was the arm angle, so this check must
        // stay before the flags are reset.
        PanePlayerDialogs.Instance.ClearDialogView();
        if (pitcher.ChallangingArmAngleId != 0)
        {
            PanePlayerDialogs.Instance.ShowDialog(pitcher, true, PanePlayerDialogMode.PITCHER, null, true);
        }
        else
        {
            PanePlayerDialogs.Instance.ShowDialog(pitcher, true, PanePlayerDialogMode.FIELDER, null, true);
        }
        //メッセージ後変更フラグをリセット
        pitcher.ChallangingArmAngleId = 0;
        pitcher.ChallangingArmAngleTurn = 0;
        pitcher.ChallangingBatterType = Player.BatterType.None;
        pitcher.ChallangingBatHand = 0;
    }
    /// <summary>
    /// 能力値の比較の文字列を作る
    /// </summary>
    /// <param name="before">変化前の値</param>
    /// <param name="after">変化後の値</param>
    private string SkillUpDownStr(int before, int after)
    {
        // For example, 50 to 53 gives "+3", and 53 to 50 gives "-3" because int.ToString keeps the
        // minus sign; equal values give the no-change text.
        int diff = after - before;
        if (diff > 0)
        {
            return "+" + diff.ToString();
        }
        else if (diff < 0)
        {
            return diff.ToString();
        }
        else
        {
            return "変化なし";
        }
    }
    /// <summary>
    /// 特殊練習の選択画面へ遷移
    /// </summary>
    private void ShowSpecialTrainingMessage()
    {
        // The selection-mode flag is set in GameData before the tournament scene is loaded by
        // name.
        GameData.IsSelectSpecialTrainingMode = true;
        SceneManager.LoadScene("TournamentScene");
    }
    /// <summary>
    /// 特殊練習のメッセージ表示後
    /// </summary>
    private void CompleteSpecialTraining()
    {
        // SpecialTrainingId 1..5 picks the training; any other value runs none but still recovers
        // and resets.
        switch (GameData.GetMySchool().SpecialTrainingId)
        {
            case 1:
                this.SetCounterRival();
                break;
            case 2:
                this.GetTeamSkills();
                break;
            case 3:
                this.GetPlayerSkills();
                break;
            case 4:
                this.DoMentalTraining();
                break;
            case 5:
                this.Regulate();
                break;
        }
        // All three special-training ids are cleared afterwards, so each choice runs once.
        this.RecoverAfterTurn();
        GameData.GetMySchool().SpecialTrainingId = 0;
        GameData.GetMySchool().SpecialTrainingRivalId = 0;
        GameData.GetMySchool().SpecialTrainingTeamSkillId = 0;
    }
    /// <summary>
    /// 冬季練習の選択をリセット
    /// </summary>
    private void CompleteWinterTraining()
    {
        GameData.GetMySchool().WinterTrainingId = 0;
    }
    /// <summary>
    /// 冬季練習用強度調査特別練習を実行
    /// </summary>
    /// <param name="log">練習結果格納変数</param>
    private void DoWinterTraining(TrainingResultLog log)
    {
        // Winter training runs only when NowDayInWeek is 6, dispatching each id to the overload
        // with a matching strategy; unknown ids do nothing.
        if (GameData.NowDayInWeek != 6) { return; }
        switch (GameData.GetMySchool().WinterTrainingId)
        {
            case 1:
                this.DoWinterTraining(new WinterMuscle(), log);
                break;
            case 2:
                this.DoWinterTraining(new WinterKnock(), log);
                break;
            case 3:
                this.DoWinterTraining(new WinterBatting(), log);
                break;
            case 4:
                this.DoWinterTraining(new WinterClub(), log);
                break;
        }
    }
    /// <summary>
    /// 調整練習を実行
    /// </summary>
    private void Regulate()
    {
        //調整練習
        foreach (Player player in GameData.GetMyPlayers())
        {
            // Injured and sabotaging players are left out of the conditioning.
            if (player.IsInjury == false && !player.IsSabotage)
            {
                // A player whose Condition is below 25 has a 50% chance of getting
                // ConditionVelocity 1.
                if (player.Condition < 25 && UnityEngine.Random.Range(0, 2) == 1)
                {
                    player.ConditionVelocity = 1;
                }
                // Condition gains 5..17 and Motivation 5..14, and both are clamped to 100 below.
                player.Condition += UnityEngine.Random.Range(0, 13) + 5;
                player.Motivation += UnityEngine.Random.Range(0, 10) + 5;
                player.NowEnergy = player.ToughnessWithRusty;
                player.Rusty = 0;
                player.Condition = Math.Min(player.Condition, 100);
                player.Motivation = Math.Min(player.Motivation, 100);
            }
        }
        //スランプの脱出チェック
        List<Player> escapes = GameUtil.CheckEscapeSlump(GameData.GetMyPlayers(), false);
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add("みんな疲労も抜けて、いい調整ができたようです。");
        // Only the first escaped player is named, with a plural suffix standing for the rest.
        if (escapes.Count > 0)
        {
            messengers.Add(GameData.Support);
            messages.Add(escapes[0].NameFirst + "君達もスランプから脱出できたかもしれません。");
        }
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        // The first Koushien entry chains ShowFirstKoushienSerif after these lines instead of
        // ending silently.
        if (GameData.GetMySchool().IsEntryFinal && GameData.GetManager().CountEntryKoushien == 1)
        {
            this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(this.ShowFirstKoushienSerif);
        }
        else
        {
            this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(NoFunction);
        }
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }
    /// <summary>
    /// ドラフトイベントのメッセージを表示
    /// </summary>
    private void ShowDraftEventMessage()
    {
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add("監督、今日はドラフトですね。今年は結構頑張りましたが、我が校の生徒にプロから指名はあるでしょうか…");
        messengers.Add(GameData.Support);
        messages.Add("！？\u3000来ました！");
        string message = "";
        int j = 0;
        foreach (Player player in this.eventPersonList)
        {
            // The rank is the recorded DraftRank when it is positive; otherwise it is 1..3 for
            // PRO_HIGH and 4..9 for everyone else.
            int rank = player.PlayerRecord.DraftRank > 0 ? player.PlayerRecord.DraftRank : player.PlayerRecord.FuturePathEnum == PlayerRecord.FuturePath.PRO_HIGH ? UnityEngine.Random.Range(1, 4) : UnityEngine.Random.Range(4, 10);
            message += player.NameFull + "君が" + rank.ToString() + "位";
            // The last name is followed by "で" and the others by "、", which joins the names into
            // one sentence.
            message += j == this.eventPersonList.Count - 1 ? "で" : "、";
            j += 1;
        }
        messengers.Add(GameData.Support);
        messages.Add(message + "指名されました！");
        // Indexes 0 and 1 of GetMyPlayers are used as speakers, so the team needs at least two
        // players.
        messengers.Add(GameData.GetMyPlayers()[0]);
        messages.Add(this.eventPersonList[0].NameLast + "さんなら行けると思ってたけど…本当にすごい人だったんだな。");
        messengers.Add(GameData.GetManager());
        messages.Add("だが" + this.eventPersonList[0].NameFirst + "よ、わかってるな。本当に大事なのは、これからだぞ。");
        messengers.Add(this.eventPersonList[0]);
        messages.Add("はい！\u3000…ありがとうございます！");
        messengers.Add(GameData.GetMyPlayers()[1]);
        messages.Add("よっしゃ！\u3000胴上げいこ、胴上げ！！");
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }
    /// <summary>
    /// ITEMイベントのメッセージを表示
    /// </summary>
    private void ShowItemEventMessage()
    {
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        messengers.Add(GameData.Support);
        // An item with Id 2 or less gets the ground text, a single item the donation text, and two
        // items a choice prompt.
        if (this.newItems[0].Id <= 2)
        {
            messages.Add("実は我が校はグラウンドを新設工事してまして…ついに完成しました！");
        }
        else if (this.newItems.Length < 2)
        {
            messages.Add("学校が部の躍進に期待して、" + this.newItems[0].Name + "を寄付してくれるそうです。");
        }
        else
        {
            string tempString = "学校が部の躍進に期待して、道具を購入してくれるそうです。";
            tempString += "何を購入しましょう？";
            messages.Add(tempString);
        }
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        // GetNewItem is the end event on both paths, so the item is granted only after the panel
        // finishes.
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(GetNewItem);
        if (this.newItems.Length < 2)
        {
            this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
        }
        else
        {
            List<String> options = new List<String>();
            options.Add(this.newItems[0].Description);
            options.Add(this.newItems[1].Description);
            // OptionExplains is set before ShowSelectMessage so each option has its description
            // ready.
            this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().OptionExplains = options.ToArray();
            this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowSelectMessage(new string[] { this.newItems[0].Name, this.newItems[1].Name });
        }
    }
    /// <summary>
    /// ITEMイベント用「ITEM入手」
    /// </summary>
    private void GetNewItem()
    {
        Item item = this.newItems[0];
        if (this.newItems.Length >= 2)
        {
            // The selected option indexes newItems directly, matching the order in which the two
            // names were passed.
            int select = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().GetSelectedOption();
            item = this.newItems[select];
        }
        GameData.GetMySchool().ItemList.Add(item);
        // Ids 1..3 change the places, so the place list and its three views are rebuilt; id 4
        // rebuilds the training selection.
        if (item.Id == 1 || item.Id == 2 || item.Id == 3)
        {
            this.ResetPlaces();
            this.trainingPlaceRect.Init();
            this.trainingPlaceScrollerLeft.Init();
            this.trainingPlaceScrollerRight.Init();
        }
        else if (item.Id == 4)
        {
            this.ResetSelectTraining();
            this.RefreshTrainingSelect();
        }
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        messengers.Add(GameData.Support);
        // Ids outside 1..8 add no line, which leaves only the speaker entry.
        switch (item.Id)
        {
            case 1:
            case 2:
                messages.Add("専用グラウンドなら本格的な練習ができます。楽しみですね！");
                break;
            case 3:
                messages.Add("雨の日も他の部に気を使わずに練習できますね！（このゲームでは雨は降らないんですが）");
                break;
            case 4:
                messages.Add("マシン打撃練習ができるようになりました！\n練習セレクトボックスを確認してください");
                break;
            case 5:
                messages.Add("ノックの効果が上がりますよ！");
                break;
            case 6:
                messages.Add("投球練習の効果が上がりますよ！");
                break;
            case 7:
                messages.Add("筋トレの効果が上がりますよ！");
                break;
            case 8:
                messages.Add("ダッシュの練習強度が上がりますよ！");
                break;
        }
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = new UnityAction(NoFunction);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }
    /// <summary>
    /// メンタルトレーニング実行
    /// </summary>
    private void DoMentalTraining()
    {
        // Mental training runs on every player, with no injury or sabotage check.
        TrainingResultLog trainingResultLog = new TrainingResultLog();
        TrainingStrategy trainingStrategy = new Mental();
        foreach (Player player in GameData.GetMyPlayers())
        {
            trainingStrategy.DoTraining(player, GameData.GetManager(), trainingResultLog);
        }
        // The result pane is filled and shown before any Koushien line.
        this.transform.Find("PaneResult").GetComponent<TrainingResult.PaneTrainResultScript>().SetResult(trainingResultLog, true);
        this.transform.Find("PaneResult").gameObject.SetActive(true);
        if (GameData.GetMySchool().IsEntryFinal && GameData.GetManager().CountEntryKoushien == 1)
        {
            this.ShowFirstKoushienSerif();
        }
    }
    /// <summary>
    /// 個別技能獲得用練習を実行
    /// </summary>
    private void GetPlayerSkills()
    {
        TrainingResultLog trainingResultLog = new TrainingResultLog();
        TrainingStrategy trainingStrategy = new SpecialSkillTraining();
        foreach (Player player in GameData.GetMyPlayers())
        {
            // This skips injured and sabotaging players, unlike DoMentalTraining.
            if (!player.IsInjury && !player.IsSabotage)
            {
                trainingStrategy.DoTraining(player, GameData.GetManager(), trainingResultLog);
            }
        }
        this.transform.Find("PaneResult").GetComponent<TrainingResult.PaneTrainResultScript>().SetResult(trainingResultLog, true);
        this.transform.Find("PaneResult").gameObject.SetActive(true);
        if (GameData.GetMySchool().IsEntryFinal && GameData.GetManager().CountEntryKoushien == 1)
        {
            this.ShowFirstKoushienSerif();
        }
        else
        {
            // The redundant-pitch check runs only on the path without the Koushien line.
            this.CheckUselessBall();
        }
    }
    /// <summary>
    /// Looks for the first player with TrainingPosition 1 who holds SplitSmall with more than one
    /// Fall ball, or Cutting with more than one Breaking ball; for the same pitcher, the Cutting
    /// check runs second and replaces a SplitSmall pick.
    /// </summary>
    private void CheckUselessBall()
    {
        SpecialBall discardSpecialBall = null;
        Player discardPitcher = null;
        foreach (Player player in GameData.GetMyPlayers())
        {
            Pitcher pitcher = player as Pitcher;
            if (pitcher.TrainingPosition == 1)
            {
                if (pitcher.CountSpecialBallByCategory(SpecialBall.Category.Fall) > 1)
                {
                    foreach (SpecialBall ball in pitcher.SpecialBallList.Keys)
                    {
                        if (ball.SpecialBallEnum == SpecialBall.BallEnum.SplitSmall)
                        {
                            discardSpecialBall = ball;
                            discardPitcher = player;
                            // This break leaves only the inner loop. The check after the second
                            // loop ends the outer one.
                            break;
                        }
                    }
                }
                if (pitcher.CountSpecialBallByCategory(SpecialBall.Category.Breaking) > 1)
                {
                    foreach (SpecialBall ball in pitcher.SpecialBallList.Keys)
                    {
                        if (ball.SpecialBallEnum == SpecialBall.BallEnum.Cutting)
                        {
                            discardSpecialBall = ball;
                            discardPitcher = player;
                            break;
                        }
                    }
                }
                // Stops at the first pitcher for whom a ball was picked.
                if (discardSpecialBall != null) { break; }
            }
        }
        if (discardSpecialBall != null)
        {
            this.ShowDiscardSpecialBallMessage(discardPitcher as Pitcher, discardSpecialBall);
        }
    }
    /// <summary>
    /// This is the first step of the discard offer; its end event moves on to the question step.
    /// </summary>
    private void ShowDiscardSpecialBallMessage(Pitcher pitcher,SpecialBall uselessBall)
    {
        PanePlayerDialogs.Instance.ShowDialog(pitcher, true, PanePlayerDialogMode.PITCHER, null, true);
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        messengers.Add(GameData.Support);
        messages.Add(pitcher.NameFirst + "君は" + uselessBall.Name + "と同じ役割でより強力な変化球をすでに持っています。");
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => this.ShowDiscardSpecialBallMessage2(pitcher, uselessBall);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }
    private void ShowDiscardSpecialBallMessage2(Pitcher pitcher, SpecialBall uselessBall)
    {
        PanePlayerDialogs.Instance.ShowDialog(pitcher, true, PanePlayerDialogMode.PITCHER, null, true);
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        messengers.Add(GameData.Support);
        string message = "必ずしも無駄な球種ではないですが、今後の球種習得の妨げにもなりますし、思い切って" + uselessBall.Name + "を捨てさせますか？";
        messages.Add(message);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        // Going back returns to the first step; the end event and Yes both discard, and No only
        // hides the panel.
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = () => this.ShowDiscardSpecialBallMessage(pitcher, uselessBall);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () =>this.DiscardSpecialBall(pitcher, uselessBall);
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessageQuestion("", "球種を一つ減らしますか？", "YesNo",() => this.DiscardSpecialBall(pitcher, uselessBall), () =>this.CloseMessage());
    }
    private void CloseMessage()
    {
        // Hides the panel without changing any data.
        this.transform.Find("PaneEventMessage").gameObject.SetActive(false);
    }
        private void DiscardSpecialBall(Pitcher pitcher, SpecialBall specialBall)
    {
        // The ball is removed from the pitcher's dictionary first, so the refreshed dialog no
        // longer lists it.
        pitcher.SpecialBallList.Remove(specialBall);
        PanePlayerDialogs.Instance.ShowDialog(pitcher, true, PanePlayerDialogMode.PITCHER, null, true);
        List<string> messages = new List<String>();
        List<Person> messengers = new List<Person>();
        messengers.Add(pitcher);
        messages.Add("解りました。確かに今となっちゃ" + specialBall.Name + "はいらないし、封印します。");
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        // When the confirmation line ends, the pitcher dialog is cleared.
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => PanePlayerDialogs.Instance.ClearDialogView();
        this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    }
}
