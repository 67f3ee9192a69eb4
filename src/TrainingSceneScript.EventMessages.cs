/*
 * Drives the training scene's scripted dialogue events. Each Show method builds a list of speakers
 * and a list of lines and loads them into the PaneEventMessageScript on the PaneEventMessage
 * child. It then sets MessageEndEvent to the step that runs once the player has read them, so
 * events chain by callback rather than by direct calls. Speakers and lines are mostly appended in
 * pairs, so the nth speaker goes with the nth line. The methods share scene state held elsewhere
 * in the class: eventPersonList for quarrels and style changes, recoverPlayerList for returns,
 * injuryPlayer for injuries. Some steps also change game data, such as motivation, sabotage flags,
 * training menus and the advice flag.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;

public partial class TrainingSceneScript : MonoBehaviour
{
	/// <summary>
	/// 助っ人に練習が終わった後でのメッセージの表示イベント
	/// </summary>
	private void ShowPreFightMessage()
	{
		// Speaker order is eventPersonList[1] complaining about eventPersonList[0], then
		// eventPersonList[0] reacting, then Support giving the third line.
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(eventPersonList[1]);
		messagers.Add(eventPersonList[0]);
		messagers.Add(GameData.Support);
		messages.Add("俺、"+eventPersonList[0].NameFirst+"と練習したくねえなあ。");
		messages.Add("（"+eventPersonList[1].NameFirst+"は困ったやつだ…）");
		// Special or winter training takes priority. When either id is above zero, Support blames
		// the hard training whoever the pair are, and only otherwise does the manager check below
		// choose the wording.
		if(GameData.GetMySchool().SpecialTrainingId > 0 || GameData.GetMySchool().WinterTrainingId > 0) {
			messages.Add("苦しい特訓で皆の心が荒んでいます。でも、皆の心の強さをを信じるしかありませんね…");
		} else if(GameData.GetManager() == eventPersonList[0]) {
			messages.Add(eventPersonList[1].NameFirst+"君には監督のやり方が合わないみたいですね。\n練習メニューを工夫した方がいいんじゃないでしょうか。");
		} else {
			messages.Add(eventPersonList[0].NameFirst+"君と"+eventPersonList[1].NameFirst+"君は仲が悪いみたいですね。\n練習は別メニューにした方がいいんじゃないでしょうか。");
		}
		
		// MessageIndex is reset to 0 so the pane starts at the first line. Every property is
		// assigned before ShowMessage, which is called last.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		// The index 2 is Support's position in messagers here. In every SetFaceType call in this
		// file the index matches where Support sits, so reordering the speakers means updating it.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad,2);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// After the last line, AscHelpCharacter may offer the personality explanation.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = AscHelpCharacter;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}

	/// <summary>
	/// 助っ人獲得時のメッセージイベント
	/// </summary>
	private void ShowSaviorMessage(List<Player> newPlayers)
	{
		// newPlayers must hold at least one player, because its first element is read
		// unconditionally. A second player adds a fourth speaker and line.
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.GetManager());
		messagers.Add(GameData.Support);
		messagers.Add(newPlayers[0]);
		messages.Add("（しまったな。もうすぐ試合なのに、メンバーが足りない…）");
		messages.Add("あちこち声かけまくったら、助っ人してくれる生徒が見つかりました！");
		messages.Add("高校では野球やる気なかったんですが…よろしくお願いします。");
		if(newPlayers.Count > 1) {
			messagers.Add(newPlayers[1]);
			messages.Add("俺も付き合いで。");
		}
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		// Index 1 is Support's position in messagers.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Grad,1);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// ReCheckHealthNine runs once this dialogue closes.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ReCheckHealthNine;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}

	/// <summary>
	/// 試合キャンセル通知
	/// </summary>
	private void ShowDisableGameMessage()
	{
		// Both lines are spoken by Support, so face type Bad is set for positions 0 and 1 below.
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		messagers.Add(GameData.Support);
		messages.Add("もうすぐ試合なのに、メンバーが足りません。");
		messages.Add("残念ですが、試合の予定をキャンセルしました…");
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad,0);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad,1);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// NoFunction ends the chain here, so nothing follows the cancellation notice.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}

	/// <summary>
	/// 試合キャンセル通知の成功後
	/// </summary>
	private void ShowDisableGameMessageAgain()
	{
		// Same layout as ShowDisableGameMessage. Only the first line differs, saying the shortage
		// remains.
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		messagers.Add(GameData.Support);
		messages.Add("それでもやっぱり、メンバーが足りません。");
		messages.Add("残念ですが、試合の予定をキャンセルしました…");
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad,0);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad,1);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}

	/// <summary>
	/// イベントメッセージ（ケンカ）
	/// </summary>
	private void ShowFightMessage()
	{
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		// eventPersonList[1] opens the quarrel, eventPersonList[0] answers, and Support reports,
		// matching the three-speaker layout of ShowPreFightMessage.
		messagers.Add(eventPersonList[1]);
		messagers.Add(eventPersonList[0]);
		messagers.Add(GameData.Support);
		messages.Add(eventPersonList[0].NameFirst+"！　なんでそんな無駄な練習させるんだ！");
		messages.Add("お前こそ、なんでチームの和を乱すようなことばかりするんだ！");
		// As in ShowPreFightMessage, active special or winter training overrides the other
		// wordings. It also skips the 10-point motivation loss of the next branch.
		if(GameData.GetMySchool().SpecialTrainingId > 0 || GameData.GetMySchool().WinterTrainingId > 0) {
			messages.Add("苦しい特訓で皆の心が荒んでいます。でも、皆の心の強さをを信じるしかありませんね…");
		} else if(eventPersonList[0] is Player) {			
			messages.Add("大変です！　"+eventPersonList[0].NameFirst+"君と"+eventPersonList[1].NameFirst+"君がケンカ…いや、激しく争っています！");
			((Player)eventPersonList[0]).Motivation -= 10;
		} else {
			// When the first person is not a Player, Support relays that the second person no
			// longer wants to practise, and the first person's motivation is not touched.
			messages.Add("…監督。"+eventPersonList[1].NameFirst+"君はもう練習したくないそうです。勢いで言ってるだけならいいんですが…。");
		}
		// Motivation totals for the first person: a Player loses 12 when no special training is
		// active and 2 when it is. The second person always loses 10 and is cast to Player, so
		// eventPersonList[1] must be a Player or the cast throws.
		if(eventPersonList[0] is Player) {
			((Player)eventPersonList[0]).Motivation -= 2;
		}
		((Player)eventPersonList[1]).Motivation -= 10;
		// Character shifts the sabotage score: 1 or 3 gives +4, 2 gives -2, and any other value
		// keeps -4.
		int characterEffect = -4;
		if(eventPersonList[1].Character == 1 || eventPersonList[1].Character == 3) {
			characterEffect = 4;
		} else if(eventPersonList[1].Character == 2) {
			characterEffect = -2;
		}
		// Random.Range with ints excludes the upper bound, so the roll is 0 to 25. Sabotage
		// happens when Humanity*2 + characterEffect + Motivation, read after the 10-point drop, is
		// below the roll. Example: Humanity 5, Character 2 and Motivation 8 give 10 - 2 + 8 = 16,
		// so rolls 17 to 25 (9 of 26) cause sabotage. A score of 25 or more never does, and a
		// negative score always does.
		if(eventPersonList[1].Humanity * 2 + characterEffect + ((Player)eventPersonList[1]).Motivation < UnityEngine.Random.Range(0,26)) {
			(eventPersonList[1] as Player).IsSabotage = true;
			// The manager narrates a fourth line, and SabotageToRest replaces AscHelpCharacter as
			// the end step, so no advice prompt follows a walkout.
			messagers.Add(GameData.GetManager());
			messages.Add("（それから、"+eventPersonList[1].NameFirst+"は練習に姿を見せなくなった…）");			
			// Setting the end event before the other properties is harmless, because the pane only
			// starts at ShowMessage below.
			transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = SabotageToRest;
		} else {
			transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = AscHelpCharacter;
		}
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		// Index 2 is Support. The optional fourth speaker, the manager, keeps the default face.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad,2);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}

	/// <summary>
	/// 性格のアドバイス表示を行うか尋ねる
	/// </summary>
	private void AscHelpCharacter() {
		// Nothing is asked when advice is switched off or the character advice is already marked
		// as seen.
		if(!ConfigData.Instance.AdviceOn || ConfigData.AdviceFlags[ConfigData.AdviceKey.Character]) {
			return;
		}
		// Both answers route to ExplainHelpCharacter with a yes/no flag. The remaining callbacks
		// are NoFunction.
		ModalPanel.Instance().MessageBox(null, "アドバイス", "性格についての説明を受けますか？", new UnityAction( ()=> { ExplainHelpCharacter(true);}), new UnityAction( ()=> { ExplainHelpCharacter(false);}),NoFunction,NoFunction, false,"YesNo",true,false);			
	}

	/// <summary>
	/// 性格についての説明を表示する
	/// </summary>
	private void ExplainHelpCharacter(bool isYes) {
		// The seen flag is set before the answer is checked, so declining also stops the prompt
		// from returning.
		ConfigData.AdviceFlags[ConfigData.AdviceKey.Character] = true;
		if(!isYes) {
			return;
		}
		// Five explanation lines, all spoken by Support, with no face type set.
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		messagers.Add(GameData.Support);
		messagers.Add(GameData.Support);
		messagers.Add(GameData.Support);
		messagers.Add(GameData.Support);
		messages.Add("性格には、王様、軍人、学者、職人の4タイプがあります。");
		messages.Add("王様は軍人に従いやすく、軍人は学者に、学者は職人に、職人は王様に従いやすいので、例えば軍人がリーダーであれば王様は練習に集中し、やる気を維持できます。");
		messages.Add("しかしこれは逆の関係でもあり、王様がリーダーであれば軍人は王様に逆らってやる気が下がっていきます。やる気がないと練習の効果が出ません。");
		messages.Add("また、正反対の関係にある王様と学者、軍人と職人は相性が悪く、同じ練習場所にいるとたまにトラブルが発生します。");
		messages.Add("性格が合わなくても、お互い…特にリーダーの人間性が高ければある程度トラブルは避けられるのですが…");
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// The explanation ends the chain, with no further event.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}
	
	
	/// <summary>
	/// イベントメッセージ（復帰）
	/// </summary>
	private void ShowRecoverMessage()
	{
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		// Names are joined with "、" and each gets the suffix 君. For example, players A and B give
		// "A君、B君". An empty list leaves the string empty.
		string playerNames = "";
		foreach(Player p in recoverPlayerList) {
			if(playerNames.Length == 0) {
				playerNames += p.NameFirst+"君";
			} else {
				playerNames += "、"+p.NameFirst+"君";
			}
		}
		// Only the first recovered player speaks the reply, on behalf of everyone named. With an
		// empty list no second speaker is added.
		if(recoverPlayerList.Count > 0) {
			messagers.Add(recoverPlayerList[0]);
		}
		messages.Add("監督、"+playerNames+"がケガから復帰しました。\n慎重に練習メニューを組んであげましょう。");
		messages.Add("またよろしくお願いします。今野球にめっちゃ飢えてます！");
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// RefreshRecoverPlayerPanel runs after the dialogue so the panel reflects the returned
		// players.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = RefreshRecoverPlayerPanel;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}
	
	/// <summary>
	/// イベントメッセージ（復帰）
	/// </summary>
	private void ShowReturnClubMessage()
	{
		// Same structure as ShowRecoverMessage and reads the same recoverPlayerList. The line
		// announces a return to the club, with no advice about training.
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		string playerNames = "";
		foreach(Player p in recoverPlayerList) {
			if(playerNames.Length == 0) {
				playerNames += p.NameFirst+"君";
			} else {
				playerNames += "、"+p.NameFirst+"君";
			}
		}
		if(recoverPlayerList.Count > 0) {
			messagers.Add(recoverPlayerList[0]);
		}
		messages.Add("監督、"+playerNames+"が復帰しました。");
		messages.Add("先生…野球が、したいです…！");
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// Shares its end step with ShowRecoverMessage.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = RefreshRecoverPlayerPanel;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}
	
	/// <summary>
	/// イベントメッセージ（ケガ）
	/// </summary>
	private void ShowInjuryMessage()
	{
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		messagers.Add(injuryPlayer);
		messages.Add("監督大変です！\n"+injuryPlayer.NameFirst+"君がケガをしました！");
		// appendMessage doubles as a flag. It is filled only when Character is not 0, and its
		// length later decides whether the manager replies.
		string appendMessage = "";
		if(injuryPlayer.Character != 0) {
			appendMessage = "\n監督、すみません";
		}
		// InjurySpan is shown as the number of days to full recovery.
		messages.Add("全治"+injuryPlayer.InjurySpan.ToString()+"日だそうです。"+appendMessage);
		if(appendMessage.Length > 0) {
			// The manager answers the apology as the third speaker, only in the apology case.
			messagers.Add(GameData.GetManager());
			messages.Add("何を謝る。謝るのはこっちだ。\n…すまなかった。");
		}
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		// Index 0 is Support, who announces the injury.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad,0);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// InjuryToBed clears the injured player's menu after the player has read the news.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = InjuryToBed;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}
	
	/// <summary>
	/// 練習メニューをクリアして休みに入る
	/// </summary>
	private void InjuryToBed()
	{
		// Clears only the injured player's training menu. OnSelectDay(-1) and a GetRawPlayer pass
		// over every player of the school then run before CheckHealthNineEvent; SabotageToRest
		// uses the same order.
		injuryPlayer.TrainingDic.Clear();
		OnSelectDay(-1);
		for(int i=0;i<GameData.GetMyPlayers().Count;i++) {
			GetRawPlayer(GameData.GetMyPlayers()[i]);
		}
		CheckHealthNineEvent();
	}
	

	/// <summary>
	/// 練習メニューをクリアして休みに入る
	/// </summary>
	private void SabotageToRest()
	{
		// Clears the menu of every player flagged IsSabotage, not only the one just flagged in
		// ShowFightMessage.
		foreach(Player p in GameData.GetMyPlayers()) {
			if(p.IsSabotage) {
				p.TrainingDic.Clear();
			}
		}
		// The same follow-up sequence as InjuryToBed.
		OnSelectDay(-1);
		for(int i=0;i<GameData.GetMyPlayers().Count;i++) {
			GetRawPlayer(GameData.GetMyPlayers()[i]);
		}
		CheckHealthNineEvent();
	}

	/// <summary>
	/// 抽選開始イベント
	/// </summary>
	private void ShowLotteryMessage()
	{
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		// Two Support lines: the draw-day announcement, then a pause while the draw runs.
		string message = "今日は大会の抽選日です。\nどこと当たるかドキドキしますね！";
		messages.Add(message);
		messagers.Add(GameData.Support);
		messages.Add("………");

		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// When these lines close, CheckLotteryComplete decides whether to keep waiting or announce
		// the result.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = CheckLotteryComplete;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
		// The flag is raised before the coroutine starts, so CheckLotteryComplete treats the draw
		// as running until the flag is false. The coroutine is started by name, so the string must
		// match a coroutine method of this component.
		TournamentManager.IsCreatingTournament = true;
		StartCoroutine("SetTournamentSchedule");
	}
	
	/// <summary>
	/// 抽選が終わっているかコルーチンで待っている
	/// </summary>
	private void CheckLotteryComplete() {
		// Checks once per dialogue close. While the draw is running, a one-line waiting message is
		// shown with this method as its own end event, so each close re-checks until
		// IsCreatingTournament is false.
		if(!TournamentManager.IsCreatingTournament) {
			ShowLotteryCompleteMessage();
			return;
		}
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		messages.Add("（抽選中です）………");
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = CheckLotteryComplete;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}

	/// <summary>
	/// 抽選が終わった後
	/// </summary>
	private void ShowLotteryCompleteMessage() {
		// The tournament button is refreshed before the announcement that points the player to it.
		RefreshTournamentButton();
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(GameData.Support);
		string message = "組み合わせが決まりました！\n「大会情報」ボタンから確認してください。他の高校も練習試合の時より力が上がってるようですよ！";
		messages.Add(message);
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// The lottery chain ends here.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage (true);
	}
	
	/// <summary>
	/// 投手限定イベント、投球フォーム変更イベント
	/// </summary> 
	private void ShowChangeStyleMessage()
	{
		// The cast requires the first event person to be a Pitcher, or it throws.
		Pitcher pitcher = (Pitcher)eventPersonList[0];
		
		PanePlayerDialogs.Instance.ClearDialogView();
		// The dialog opens in PITCHER mode for an arm-angle change and in FIELDER mode for batting
		// changes.
		if(pitcher.ChallangingArmAngleId != 0) {
			PanePlayerDialogs.Instance.ShowDialog(pitcher,true,PanePlayerDialogMode.PITCHER,null,true);
		} else {
			PanePlayerDialogs.Instance.ShowDialog(pitcher,true,PanePlayerDialogMode.FIELDER,null,true);
		}
		
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(eventPersonList[0]);
		string armAngleName = "";
		if(pitcher.ChallangingArmAngleId != 0) {
			// Ids 4, 3 and 2 have their own names, and any other non-zero id takes the default
			// name.
			switch(pitcher.ChallangingArmAngleId)
			{
			case 4:
				armAngleName = "オーバースロー";
				break;
			case 3:
				armAngleName = "スリークォーター";
				break;
			case 2:
				armAngleName = "サイドスロー";
				break;
			default:
				armAngleName = "アンダースロー";
				break;
			}
		}
		// Equal ids mean a new delivery with the same arm angle; armAngleName is not shown in this case.
		if(pitcher.ChallangingArmAngleId == (int)pitcher.ArmAngleEnum) {
			string message = "監督。僕、今のフォームを変えようかと思うんですが…。\n腕の角度は変えないつもりですが、テークバックとかもっと…";
			messages.Add(message);
			messagers.Add(GameData.GetManager());
			string appendMessage = "（"+pitcher.NameFirst+"は今"+pitcher.ArmAngleStr+"で"+pitcher.GetBallSpeed()+"キロ出せている。";
			appendMessage += "センスがあればスムーズに変えたり戻したりできるだろうが、彼の投球センスは…）";
			messages.Add(appendMessage);
		} else if(pitcher.ChallangingArmAngleId != 0) {
			string message = "監督。僕、今のフォームを"+armAngleName+"に変えようかと思うんですが…";
			messages.Add(message);
			messagers.Add(GameData.GetManager());
			string appendMessage = "（"+pitcher.NameFirst+"は今"+pitcher.ArmAngleStr+"で"+pitcher.GetBallSpeed()+"キロ出せている。";
			appendMessage += "センスがあればスムーズに変えたり戻したりできるだろうが、彼の投球センスは…）";
			messages.Add(appendMessage);
		} else if(pitcher.ChallangingBatHand != 0) {
			// Bat-hand change: the id is reduced by 10 before GetHandStr looks it up, and the
			// manager notes the temporary ability drop.
			string message = "監督。僕、"+GameDictionalies.GetHandStr(pitcher.ChallangingBatHand-10)+"打ちに変えようかと思うんですが…";
			messages.Add(message);
			messagers.Add(GameData.GetManager());
			string message2 = "（利き腕を変えると一時的に能力が下がるし、バッターとしてのタイプも変わる事がある）";
			messages.Add(message2);
		} else {
			// With no arm-angle or bat-hand challenge, the request is for a batter type, and only
			// the pitcher speaks.
			string message = "監督。僕、"+GameDictionalies.GetBatterTypeStr(pitcher.ChallangingBatterType)+"を目指したくて…今のフォームを変えようかと思うんですが…";
			messages.Add(message);
		}

		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// ShowChangeStyleOption follows with the manager's decision.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ShowChangeStyleOption;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
	}
	
	/// <summary>
	/// Second step of the style event. Checks the same fields in the same priority order as
	/// ShowChangeStyleMessage (arm angle, then bat hand, then batter type) to pick a one-line
	/// thought. Then it offers two choices through ShowSelectMessage instead of ShowMessage, with
	/// StartChangeStyle as the end step.
	/// </summary>
	private void ShowChangeStyleOption() {
		List<string> messages = new List<string>();
		List<Person> messagers = new List<Person>();
		messagers.Add(eventPersonList[0]);
		Pitcher pitcher = (Pitcher)eventPersonList[0];
		if(pitcher.ChallangingArmAngleId != 0) {
			string message = "（果たしてこのフォームを変させるべきか…）";
			messages.Add(message);
		} else if(pitcher.ChallangingBatHand != 0) {
			string message = "（果たして今挑戦させるべきか…）";
			messages.Add(message);
		} else {
			// This branch names the pitcher's current type from GetBatterType, not the challenged
			// type.
			string message = "（"+pitcher.NameFirst+"は今は"+GameDictionalies.GetBatterTypeStr(pitcher.GetBatterType())+"。それを変させるべきか…）";
			messages.Add(message);
		}
		
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messagers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = StartChangeStyle;
		// The two choices are agreement and refusal, shown after the thought line.
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowSelectMessage(new string[]{"よし、やってみろ","俺は反対だ"});
	}
}
