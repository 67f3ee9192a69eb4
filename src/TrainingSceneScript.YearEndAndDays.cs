/*
 * Runs the training calendar and its year-end work. AddDay advances one day: it plays the seasonal
 * music, rests and trains each of the day's groups, and then asks CheckEvent. CheckEvent walks a
 * fixed priority list of dated and random checks and stores the matching handler in
 * eventMessageListener for the caller to show. At year end, ShowYearEndMessage updates school
 * backing through DoSchoolBonus and then chains into ShowManagerGrowDialog; both read the
 * manager's yearly win and loss counts through CalcBonus before the dialog zeroes them.
 * AssessPlayersFuture scores third-year players into future paths, which CheckDraftPlayer later
 * reads back from the temporary save.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

public partial class TrainingSceneScript : MonoBehaviour {

	///Event/////start//////////////////////////////

	/// <summary>
	/// メッセージ飛脚(変化)
	/// </summary>
	/// <param name="persons">Persons.</param>
	private void ShowChangePropotionMessage(List<Player> persons, int index)
	{
		// Messengers and messages are filled in step, so each speaker entry sits at the same
		// position as its line.
		List<string> messages = new List<string>();
		List<Person> messengers = new List<Person> ();
		// index must be within persons; each call handles one player and queues the next through
		// MessageEndEvent.
		Player player = persons[index];

		// A player already at the 196 cap changes his build instead.
		if (player.Height < 196 && UnityEngine.Random.Range(0, 2) == 0)
		{
			//身長変化
			int addHeight = UnityEngine.Random.Range(1, 4) + UnityEngine.Random.Range(0, 4);
			// Height is capped at 196; an addition that would pass it is cut short.
			addHeight = Math.Min(addHeight, 196 - player.Height);
			// Random.Range with int bounds excludes the upper bound, so the roll is 1..3 plus
			// 0..3, giving 1 to 6 cm; e.g. at 194 cm a roll of 5 is cut to 2, ending at 196.
			player.Height += addHeight;
			messengers.Add(GameData.GetManager());
			messages.Add(player.NameFirst + "、お前、背伸びてないか？");
			messengers.Add(player);
			messages.Add("はい、" + addHeight + "cm伸びました！");
			messengers.Add(GameData.GetManager());
			messages.Add("（手足が長くなる分、球速もアップするかもしれないな…）");
		}
		else 
		{
			//体型変化
			int widthDirection = 0;
			// Widths 0 and 2 always move back to 1; width 1 moves to 0 or 2 at even odds.
			// widthDirection records which way a move back to 1 went, to pick the message.
			switch (player.Width) {
			// Each move back to width 1 raises one limit by 8, capped at 120: from width 0 it is
			// strength, from width 2 it is run speed.
			case 0:
				widthDirection = 1;
				player.Width = 1;
				player.StrengthLimit = Math.Min(120, player.StrengthLimit + 8);
				break;
			case 2:
				widthDirection = -1;
				player.Width = 1;
				player.RunSpeedLimit = Math.Min(120, player.RunSpeedLimit + 8);
				break;
			default:
				// Moving off width 1 trades one limit for the other, and only the raised limit is
				// capped at 120; e.g. RunSpeedLimit 118 plus 5 becomes 120 rather than 123.
				if (UnityEngine.Random.Range(0, 2) == 0) {
					player.Width = 0;
					player.StrengthLimit = player.StrengthLimit - 5;
					player.RunSpeedLimit = Math.Min(120, player.RunSpeedLimit + 5);
				} else {
					player.Width = 2;
					player.StrengthLimit = Math.Min(120, player.StrengthLimit + 8);
					player.RunSpeedLimit = player.RunSpeedLimit - 8;
				}
				break;
			}
			// The message follows the width after the change: widths 0 and 2 are only reached from
			// 1, and width 1 is split by widthDirection.
			if (player.Width == 0)
			{
				messengers.Add(GameData.GetManager());
				messages.Add(player.NameFirst + "、お前何だか痩せてきてないか？");
				messengers.Add(player);
				messages.Add("はい、普通に暮らしてただけなんですが…よくないでしょうか？");
				messengers.Add(GameData.GetManager());
				messages.Add("悪くはないが、心配と言うか…肉があればいいってもんじゃないが…");
			}
			else if (player.Width == 1 && widthDirection == -1)
			{
				messengers.Add(GameData.GetManager());
				messages.Add("お、" + player.NameFirst + "お前何だかスリムに…シュッとしてきたな？");
				messengers.Add(player);
				messages.Add("はい、色々気を付けてたら、絞れてきました！");
			}
			else if (player.Width == 1 && widthDirection == 1)
			{
				messengers.Add(GameData.GetManager());
				messages.Add("お、" + player.NameFirst + "お前何だかがっちりしてきたな？");
				messengers.Add(player);
				messages.Add("はい、食事も色々考えたし、鍛えました！");
			}
			else if (player.Width == 2)
			{
				messengers.Add(GameData.GetManager());
				messages.Add(player.NameFirst + "…、お前何だかデブってきてないか？");
				messengers.Add(player);
				messages.Add("そ、そんな事ないですよ…");
				messengers.Add(GameData.GetManager());
				messages.Add("（いーや太った。それでパワーが伴えばいいがな）");
			}
		}
		// MessageIndex 0 starts the pane at this player's first line before the new arrays are
		// assigned.
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript> ().Messages = messages.ToArray ();
		transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript> ().MessageBackEvent = null;
		// While players remain, the end handler calls this method again with index + 1, so a list
		// of three shows three dialogues in order; the last one gets NoFunction and nothing
		// follows.
		if (persons.Count > (index + 1))
		{
			transform.Find ("PaneEventMessage").GetComponent<PaneEventMessageScript> ().MessageEndEvent = delegate() {
				ShowChangePropotionMessage(persons, index + 1);
			};
		} else {
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		}
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

		// The player's dialog opens in fielder mode alongside each player's message.
		PanePlayerDialogs.Instance.ShowDialog(player, true, PanePlayerDialogMode.FIELDER, null, true);

	}

	/// <summary>
	/// メッセージ飛脚(年度替わり)
	/// </summary>
	private void ShowYearEndMessage()
	{
		// DoSchoolBonus runs before any counter is cleared because it reads this year's wins and
		// losses; its return value picks the backing message below.
		int cooperateChange = DoSchoolBonus();
		//1年間のリーグ戦プレイ数はリセット
		GameData.GetMySchool().CountYearTrainGame = 0;

		List<string> messages = new List<string>();
		List<Person> messengers = new List<Person> ();
		messengers.Add (GameData.Support);
		messages.Add ("監督、一年間お疲れさまでした。");
		if (cooperateChange > 0) {
			messengers.Add (GameData.Support);
			messages.Add ("今季の躍進により、学校や父兄の皆さんも協力的になっているようです。");
		} else if (cooperateChange < 0) {
			messengers.Add (GameData.Support);
			messages.Add ("今季は余り勝てなかったので、今後学校がお金を出し渋りそうです。");
		} else if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.Cooporate]) {
			messengers.Add (GameData.Support);
			messages.Add ("今季の成績ではそこそこで、後援の変動はありませんでした。");
		}		
		// Each advice is shown once: the flag is set here, so later year ends skip it.
		if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.Cooporate]) {
			ConfigData.AdviceFlags[ConfigData.AdviceKey.Cooporate] = true;
			messengers.Add (GameData.Support);
			messages.Add ("学校が協力的だと、優先的に練習場所を使わせてくれるし、周囲の大人が身体能力の優れた生徒を部に推薦してきます（後援があると練習総コストが上がり、新入生の身体能力値が高くなる）");
		}
		// The fixed-finance note is shown only for public schools, matching DoSchoolBonus, which
		// pins Money at 6 for them.
		if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.PublicPrivate] && GameData.GetMySchool().SchoolTypeEnum == School.SchoolType.PUBLIC) {
			ConfigData.AdviceFlags[ConfigData.AdviceKey.PublicPrivate] = true;
			messengers.Add (GameData.Support);
			messages.Add ("ちなみに、うちは公立校なので財政が良くも悪くも上下せず一律６です。");
		}
		// Called after DoSchoolBonus has changed Cooporate and Money.
		RefreshTotalCost();
		// The bonus is computed here only for the text. ShowManagerGrowDialog computes it again
		// and gets the same number, because the win and loss counts are not reset until then.
		int bonus = CalcBonus ();
		messengers.Add (GameData.Support);
		if (bonus > 0) {
			messages.Add ("今季は公式戦" + GameData.GetManager().CountYearWin + "勝したので、ボーナスが" + bonus + "ポイントあります。");
		} else {
			messages.Add ("今季は公式戦" + GameData.GetManager().CountYearWin + "勝しかしてないので、ボーナスがありません。");
		}
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray ();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray ();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		// The manager growth dialog follows the last message, and that is where the yearly win and
		// loss counts are zeroed.
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ShowManagerGrowDialog;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
	}


	/// <summary>
	/// Destroys the BGM object held by the start scene script, then loads the start scene.
	/// </summary>
	private void DoBetaEnding()
	{
		Destroy(StartSceneScript.Instance.AudioBgm.gameObject);
		SceneManager.LoadScene ("StartScene");
	}

	private void GoEnding()
	{
		SceneManager.LoadScene ("EndScene");
	}

	/// <summary>
	/// 選抜メンバー、将来予想
	/// </summary>
	/// <param name="players">Players.</param>
	private void AssessPlayersFuture(List<Player> players, bool isAll = false)
	{
		//過去の甲子園出場回数
		int pastKoshien = Math.Max(GameData.GetManager().CountSummerYearWin / 5 - 1, 0) * 5;

		// pastKoshien comes from summer wins: 12 wins gives (12 / 5 - 1) * 5 = 5, and fewer than
		// 10 wins gives 0. It is shared across the loop and lowered after each low-tier pick, so
		// list order decides which players can use it.
		foreach (Player player in players) {
			// With isAll false, only players who are third-years in the current year are assessed.
			if (isAll || player.GetGrade(GameData.NowYear) == 3) {
				// Each player is read through Pitcher fields below, so the list is expected to
				// hold Pitcher instances.
				Pitcher pitcher = player as Pitcher;

				//3年生の卒業進路
				//野手
				int scoutPointBat = 0;
				//球速と制球に見るスカウト点
				int specialTotal = pitcher.SpecialBallList.Count == 0 ? 20 : pitcher.SpecialBallTotal;
				// Batting scout score: e.g. SkillBat 80, long hit 30 and RunSpeed 60 give 80 + 15
				// + 20 = 115, so (115 - 90) / 4 = 6, under the cap of 7.
				if (player.SkillBat + player.GetLongHit() / 2 + player.RunSpeed / 3 > 90)
				{
					scoutPointBat += Math.Min(7, (player.SkillBat + player.GetLongHit() / 2 + player.RunSpeed / 3 - 90) / 4);
				}
				//投手
				//球速と制球に見るスカウト点
				if (pitcher.GetBallSpeed() + pitcher.GetControl() + specialTotal > 180)
				{
					// Pitching adds to the same scoutPointBat total, and a pitcher with no special
					// balls counts as 20. A sum of 200 gives (200 - 180) / 2 = 10, clamped to 8,
					// so the combined total is at most 15.
					scoutPointBat += Mathf.Clamp((pitcher.GetBallSpeed() + pitcher.GetControl() + specialTotal - 180) / 2, 0, 8);
				}
				//打撃と盗塁に見るスカウト点
				int scoutAfterMatch = AccessRecord(pitcher);
				//守備ついてるところ
				int scoutDefence = Math.Max(0, pitcher.NowPositionDefence - 18) * 2;
				//その年の大会成績
				int moreAssess = 0;
				// More than 7 summer wins add a team bonus: e.g. 8 wins gives 8 * 5 / 4 = 10.
				// Separately, scoutDefence is (NowPositionDefence - 18) * 2, so a value of 25
				// yields 14.
				if (GameData.GetManager().CountSummerYearWin > 7)
				{
					moreAssess = GameData.GetManager().CountSummerYearWin * 5 / 4;
				}

				// At 30 or more innings, the strikeout rate adds to ScoutPointPitch: 40 strikeouts
				// in 60 innings adds 40 * 36 / 60 = 24. The guard also keeps the divisor nonzero.
				if (player.PlayerRecord.ThrowIning >= 30)
				{
					player.PlayerRecord.ScoutPointPitch += player.PlayerRecord.CountGetStrike * 9 * 4 / player.PlayerRecord.ThrowIning;
				}

				int scoutPoint = 0;
				// When pitching outscores batting, batting counts at half and pitching counts in
				// full; otherwise only batting counts.
				if (player.PlayerRecord.ScoutPointBat < player.PlayerRecord.ScoutPointPitch)
				{
					scoutPoint = player.PlayerRecord.ScoutPointBat / 2 + player.PlayerRecord.ScoutPointPitch + scoutDefence + moreAssess;
				}
				else
				{
					scoutPoint = player.PlayerRecord.ScoutPointBat + scoutDefence + moreAssess;
				}

				// A player counts as scouted when his scouting began at least two years before
				// now: a start in year 3 qualifies in year 5, but a start in year 4 does not.
				// Scouted players are judged on accumulated points, others on this year's
				// scoutPointBat plus AccessRecord points.
				bool isScouted = player.PlayerRecord.ScoutPointStartedYear > 0 && player.PlayerRecord.ScoutPointStartedYear < GameData.NowYear - 1;
				// Pro threshold for scouted players: scoutPoint plus five times scoutPointBat
				// above 120. For unscouted players: scoutPointBat plus scoutAfterMatch of at least
				// 10.
				if ((isScouted && scoutPoint + scoutPointBat * 5 > 120) || (!isScouted && scoutPointBat + scoutAfterMatch >= 10))
				{
					//プロ級
					if ((isScouted && scoutPoint + scoutPointBat * 5 > 360)
					    || (!isScouted && GameData.GetManager().CountSummerYearWin + scoutPointBat + scoutAfterMatch >= 31))
					{
						//ドラフト上位
						player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.PRO_HIGH;
						// Random.Range(1, 4) gives draft rank 1 to 3, and each pro pick raises the
						// manager's professional count and assessment.
						player.PlayerRecord.DraftRank = UnityEngine.Random.Range(1, 4);
						GameData.GetManager().CountProfessional++;
						GameData.GetManager().AssessProfessional += 2;
					}
					else if (isScouted && scoutPoint + scoutPointBat * 5 > 270)
					{
						//ドラフトの人
						player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.PRO_HIGH;
						// This tier is open only to scouted players above 270 and gives the same
						// result as the top tier.
						player.PlayerRecord.DraftRank = UnityEngine.Random.Range(1, 4);
						GameData.GetManager().CountProfessional++;
						GameData.GetManager().AssessProfessional += 2;
					}
					else if ((isScouted && scoutPoint + scoutPointBat * 5 > 180)
					         || (!isScouted && pastKoshien + scoutPointBat + scoutAfterMatch >= 21))
					{
						//育成
						player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.PRO_LOW;
						// Draft rank is 4 to 10. pastKoshien then drops by 5, so the next
						// unscouted player in the list needs more points for this tier.
						player.PlayerRecord.DraftRank = UnityEngine.Random.Range(4, 11);
						GameData.GetManager().CountProfessional++;
						GameData.GetManager().AssessProfessional++;
						//ちょっと
						pastKoshien = Math.Max(pastKoshien - 5, 0);
					}
					else
					{
						//外してくるやつ
						player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.PRO_UNIVERCITY;
						// A player over the pro threshold who reaches no tier gets PRO_UNIVERCITY
						// with no draft rank and adds nothing to the manager's tallies.
						player.PlayerRecord.DraftRank = 0;
					}
					player.PlayerRecord.FuturePathBaseEnum = PlayerRecord.FuturePathBase.PRO;
				}
				else if ((isScouted && scoutPoint > 100 && scoutPointBat >= 5 && player.SenceDefence > 30)
				         || (!isScouted && scoutPointBat >= 5 && scoutAfterMatch >= 5 && player.SenceDefence > 30))
				{
					//草野球
					player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.PRO_AMATEUR;
					// Both routes need scoutPointBat of at least 5 and SenceDefence above 30.
					player.PlayerRecord.DraftRank = 0;
					player.PlayerRecord.FuturePathBaseEnum = PlayerRecord.FuturePathBase.PRO;
				}
				else if ((isScouted && scoutPoint + scoutPointBat * 5 > 100) || (!isScouted && scoutPointBat + scoutAfterMatch >= 8))
				{
					//ふつうの進路
					player.PlayerRecord.FuturePathBaseEnum = PlayerRecord.FuturePathBase.AMATEUR;
				}
				else
				{
					//やめてる人
					player.PlayerRecord.FuturePathBaseEnum = PlayerRecord.FuturePathBase.RETIRE;
				}

				// Only players not bound for pro get a non-baseball path; AMATEUR and RETIRE
				// players both land here, while PRO_AMATEUR keeps its path.
				if (player.PlayerRecord.FuturePathBaseEnum != PlayerRecord.FuturePathBase.PRO)
				{
					// The coin flip is drawn for every such player but used only by Character 2
					// and the default case.
					int probability = UnityEngine.Random.Range(0, 2);
					switch (player.Character)
					{
					// Characters 1 and 3 decide by stats (Toughness above 95, Strength above 80)
					// rather than by the coin flip.
					case 1:
						if (player.Toughness > 95)
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.POWER;
						}
						else
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.COMPANY;
						}
						break;
					case 2:
						if (probability == 1)
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.TEACHER;
						}
						else
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.RESEARCHER;
						}
						break;
					case 3:
						if (player.Strength > 80)
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.MASTER;
						}
						else
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.ARTIST;
						}
						break;
					default:
						if (probability == 1)
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.SALESMAN;
						}
						else
						{
							player.PlayerRecord.FuturePathEnum = PlayerRecord.FuturePath.PRIME;
						}
						break;
					}
				}
			}
		}
		// Summer wins are zeroed after the loop. A second call in the same year therefore sees no
		// wins: pastKoshien and moreAssess become 0, and the unscouted top tier needs 31 from
		// scout points alone.
		GameData.GetManager().CountSummerYearWin = 0;
	}

	//試合成績よ
	private int AccessRecord(Pitcher player)
	{
		// Returns extra scout points from this year's record. Batting needs more than 70 plate
		// appearances and pitching more than 70 innings; otherwise that part adds nothing.
		int allPoint = 0;

		//打撃成績によるポイント
		if (player.PlayerRecord.BatterBox > 70)
		{
			//本塁打
			if ((float)player.PlayerRecord.CountRuida / player.PlayerRecord.CountBat > 0.55f)
			{
				// e.g. 60 of 100 gives 60 * 20 / 100 - 5 = 7, capped at 12; the 0.55 ratio keeps
				// the result at 6 or more.
				allPoint += Math.Min(12, player.PlayerRecord.CountRuida * 20 / player.PlayerRecord.CountBat - 5);
			}
			float hitRate = ((float)player.PlayerRecord.CountHit + player.PlayerRecord.Count4Ball) / player.PlayerRecord.BatterBox;
			float ruidaRate = (float)player.PlayerRecord.CountRuida / player.PlayerRecord.CountBat;
			//打率
			if ((hitRate + ruidaRate) * 10f + player.PlayerRecord.CountSteal > 30f)
			{
				// e.g. 30 hits and 10 walks in 110 trips give 0.364; adding the 0.6 ratio and
				// multiplying by 10 gives 9.64. With 25 steals the sum 34.64 passes 30 and yields
				// (34.64 - 24) / 2 = 5.32, floored to 5, inside the 2 to 10 clamp.
				allPoint += Mathf.FloorToInt(Mathf.Clamp(((hitRate + ruidaRate) * 10f + player.PlayerRecord.CountSteal - 24f) / 2f, 2f, 10f));
			}
		}
		//投球成績によるポイント
		if (player.PlayerRecord.ThrowIning > 70)
		{
			// A rate of at most 1 adds 10, and a rate of at most 0.6 adds another 6, so strong
			// pitching earns 16.
			if (player.PlayerRecord.CountGiveHitAndBall / player.PlayerRecord.ThrowIning <= 1f)
			{
				allPoint += 10;
			}
			if (player.PlayerRecord.CountGiveHitAndBall / player.PlayerRecord.ThrowIning <= 0.6f)
			{
				allPoint += 6;
			}
		}

		return allPoint;
	}

	/// <summary>
	/// ドラフト対象者の選出
	/// </summary>
	private List<Person> CheckDraftPlayer()
	{
		// Reads players from the temporary save rather than GameData.GetMyPlayers, so it sees
		// paths only once a caller such as DoRefreshStudents has saved them.
		List<Person> persons = new List<Person> ();

		PlayerDao playerDao = new PlayerDao ();
		List<Player> players = playerDao.LoadTmpMyAllPlayers();
		foreach (Player player in players) {
			if (player.GetGrade(GameData.NowYear) == 3) {
				// Only PRO_HIGH and PRO_LOW count; PRO_UNIVERCITY and PRO_AMATEUR players are left
				// out.
				if (player.PlayerRecord.FuturePathEnum == PlayerRecord.FuturePath.PRO_HIGH ||
					player.PlayerRecord.FuturePathEnum == PlayerRecord.FuturePath.PRO_LOW) 
				{
					persons.Add (player);
				}
			}
		}
		return persons;
	}

	/// <summary>
	/// 新規生徒の作成
	/// </summary>
	private void CreateNewPlayers()
	{
		Dictionary<Pitcher.ArmAngle, List<SpecialBall>> ballGacha = DataCreater.CreateSpecialBallGacha();

		//Idの最大値
		int max = 0;
		// New ids start one above the highest current id; with no players max stays 0 and ids
		// start at 1.
		foreach (Player player in GameData.GetMyPlayers()) {
			if (max < player.Id) {
				max = player.Id;
			}
		}
		List<Player> newPlayers = DataCreater.InitPlayerList(GameData.GetMySchool(), false, GameData.GetManager(), ballGacha, max + 1, GameData.NowYear);
		GameData.GetMyPlayers().AddRange(newPlayers);
		// All player objects are destroyed and rebuilt so that the new students appear.
		ResetAllStudent();
	}

	/// <summary>
	/// 生徒の再読込
	/// </summary>
	private void DoRefreshStudents()
	{
		PlayerDao playerDao = new PlayerDao ();
		List<Player> players = playerDao.LoadTmpMyAllPlayers();
		// Assessment runs on the saved copy, which is written back before the in-memory roster is
		// reset.
		AssessPlayersFuture(players);
		playerDao.SaveTmpMyAllPlayers(players, true);
		RefreshLeaders();
		ResetStudent();
	}

	//生徒の再読込
	private void ResetStudent()
	{
		// Each player's object is destroyed first, then only those still students this year are
		// kept, so graduates leave GameData before StartCommon rebuilds.
		List<Player> players = new List<Player> ();
		foreach (Player player in GameData.GetMyPlayers()) {
			Destroy (GetRawPlayer(player));
			if (player.IsStudent(GameData.NowYear)) {
				players.Add (player);
			}
		}
		GameData.GetMyPlayers().Clear();
		GameData.GetMyPlayers().AddRange(players);
		StartCommon(true);
	}

	//生徒の再読込
	private void ResetAllStudent()
	{
		// Unlike ResetStudent, this keeps every player and only rebuilds their objects.
		foreach (Player player in GameData.GetMyPlayers()) {
			Destroy (GetRawPlayer(player));
		}
		StartCommon(true);
	}

	/// <summary>
	/// 年末の監督能力ポイント割り振りダイアログ
	/// </summary>
	private void ShowManagerGrowDialog()
	{
		// Recomputes the bonus that ShowYearEndMessage announced. The editor opens only for a
		// positive bonus, but the counts are zeroed either way, and only after CalcBonus has read
		// them.
		int bonus = CalcBonus ();

		if (bonus > 0) {
			transform.Find ("PaneManager").GetComponent<PaneManagerScript> ().ShowManagerEditor (GameData.GetManager (), bonus);
		}
		GameData.GetManager().CountYearWin = 0;
		GameData.GetManager().CountYearLoose = 0;
	}

	/// <summary>
	/// 学校のレベルの変化
	/// </summary>
	private int DoSchoolBonus()
	{
		// The raw change is wins minus losses plus 5 minus current Cooporate; e.g. 10 wins, 4
		// losses and Cooporate 5 give 6. A value of 2 becomes 1 and -2 becomes -1; all others are
		// divided by 3 and capped at 3, so 6 gives 2 and 1 gives 0.
		int schoolBonus = GameData.GetManager ().CountYearWin - GameData.GetManager ().CountYearLoose + 5 - GameData.GetMySchool().Cooporate;
		if (schoolBonus > 1 && schoolBonus < 3) {
			schoolBonus = 1;
		} else if (schoolBonus < -1 && schoolBonus > -3) {
			schoolBonus = -1;
		} else {
			schoolBonus = Math.Min(schoolBonus / 3, 3);
		}
		// Cooporate stays within 1 to 10. The returned value is the unclamped step, so it can be
		// nonzero even when clamping left Cooporate unchanged.
		GameData.GetMySchool().Cooporate = Math.Max(Math.Min(GameData.GetMySchool().Cooporate + schoolBonus, 10), 1);
		// A private school moves Money halfway toward Popular when they differ by more than 1;
		// e.g. Popular 8 and Money 4 give Money 6. With a gap of 1 or 0, Money simply takes
		// Popular.
		if (GameData.GetMySchool().SchoolTypeEnum == School.SchoolType.PRIVATE) {
			if (Math.Abs(GameData.GetMySchool().Popular - GameData.GetMySchool().Money) > 1) {
				int bonus = (GameData.GetMySchool().Popular - GameData.GetMySchool().Money) / 2;
				GameData.GetMySchool().Money = Math.Max(Math.Min(GameData.GetMySchool().Money + bonus, 10), 1);
			} else {
				GameData.GetMySchool().Money = GameData.GetMySchool().Popular;
			}
		} else {
			GameData.GetMySchool().Money = 6;
		}

		return schoolBonus;
	}

	/// <summary>
	/// 特能ボーナスの参照
	/// </summary>
	private int CalcBonus()
	{
		// Rank weighs the manager's skills. The bonus is (wins + 2 - losses) * 7 + 250 - rank,
		// clamped to 0..40; e.g. 8 wins, 2 losses and rank 280 give 56 + 250 - 280 = 26.
		int rank = GameData.GetManager().SkillBat * 2 + GameData.GetManager().SkillBattery * 2 + GameData.GetManager().SkillFielder * 10 / 7
			+ GameData.GetManager().SkillRun + GameData.GetManager().Humanity * 10 + GameData.GetManager().Idea * 10;

		return Math.Min(Math.Max(
			            (GameData.GetManager().CountYearWin + 2 - GameData.GetManager().CountYearLoose) * 7 + 250 - rank, 0), 40);
	}

	///Event/////end//////////////////////////////

	private void AddDayUntilEvent(TrainingResultLog log)
	{
		//月曜日まで進める
		while (AddDay(log) && !(GameData.NowDayInWeek == 1 && GameData.NowWeek == 1)) {
		}
	}

	//1週間進行
	private void AddWeek(TrainingResultLog log)
	{
		// Runs at most DATE_NUM days, stopping early when AddDay halts for a game or event, or
		// when the new day is day 1 of the week.
		for (int i = 0; i < DATE_NUM; i++) {
			if (!AddDay (log) || GameData.NowDayInWeek == 1) {
				break;
			}
		}
	}

	//1日進行
	//return:次のイベント時に処理させるか
	private bool AddDay(TrainingResultLog log)
	{
		// The day of week is captured before the turn advances, so rest and training use today's
		// plans.
		int now = GameData.NowDayInWeek;
		// June through August play one track and other months play another. The clip is reloaded
		// only when the title changes, so the music does not restart every day.
		if (GameData.NowMonth == 6 || GameData.NowMonth == 7 || GameData.NowMonth == 8) {
			if (nowBgmTitle != "bgm_疾走") {
				StartSceneScript.Instance.AudioBgm.clip = Resources.Load ("Sounds/bgm_疾走", typeof(AudioClip)) as AudioClip;
				StartSceneScript.Instance.AudioBgm.Play();
				nowBgmTitle = "bgm_疾走";
			}
		} else {
			if (nowBgmTitle != "bgm_ブランチ・タイム") {
				StartSceneScript.Instance.AudioBgm.clip = Resources.Load ("Sounds/bgm_ブランチ・タイム", typeof(AudioClip)) as AudioClip;
				StartSceneScript.Instance.AudioBgm.Play();
				nowBgmTitle = "bgm_ブランチ・タイム";
			}
		}
		// On day 7, each requested school's ProduceGroundStatus is reset and the requested list is
		// emptied.
		if (now == 7) {
			foreach (School school in GameData.RequestedSchools) {
				school.ProduceGroundStatus = 0;
			}
			GameData.RequestedSchools.Clear ();
		}
		//土曜日は試合で確認
		if (GameData.IsGameDay (-1)) {
			// A game day stops the loop before the turn advances, leaving the day to the game.
			return false;
		}

		//特訓中は日数だけ進める
		if (GameData.GetMySchool ().SpecialTrainingId > 0) {
			// During special training, no rest or training runs; only the turn advances before the
			// event check.
			GameData.AddTurn ();
			if (CheckEvent (false)) {
				return false;
			} else {
				return true;
			}
		}
		//冬トレ中は日数だけ進める
		if (GameData.GetMySchool ().WinterTrainingId > 0) {
			// Winter training replaces the normal day's rest and training.
			DoWinterTraining (log);
			GameData.AddTurn ();
			if (CheckEvent (false)) {
				return false;
			} else {
				return true;
			}
		}

		Rest restPlan = new Rest ();
		// Group 0 of today's lists rests; groups 1 to MAX_PLACES train under the plan and leader
		// for that place.
		for (int i = 0; i < trainingPlayers [now] [0].Count; i++) {
			Player p = trainingPlayers [now] [0] [i];
			RestPlayer (p, restPlan, log);
		}

		//練習RankA
		for (int j = 1; j <= MAX_PLACES; j++) {
			TrainingStrategy trainingPlan = GameData.TrainingPlans [now] [j];
			Person leader = GameData.TrainingLeaders [now] [j];
			for (int i = 0; i < trainingPlayers [now] [j].Count; i++) {
				Player p = trainingPlayers [now] [j] [i];
				//変化球練習中の無法者
				if ((p as Pitcher).ChallangingArmAngleTurn <= 0 || GameData.NowTurn >= (p as Pitcher).ChallangingArmAngleTurn + 7) {
					TrainPlayer (p, trainingPlan, leader, log);
				}
			}
		}

		// The turn advances before the event check, so events see the new day.
		GameData.NowTurn++;

		//イベント発生で中断
		if (!GameData.IsGameDay (-1) && CheckEvent (false)) {
			// Recovery runs on both paths, after the event check.
			RecoverAfterTurn ();
			return false;
		}
		RecoverAfterTurn ();
		return true;
	}

	//試合後のイベント
	private bool CheckAfterGameEvent()
	{
		// Any popularity change, or a rise in Cooporate, since the game start gets a message. The
		// energy advice needs advice on, the advice unseen, a tired player and a tournament in
		// progress.
		if (GameData.GetMySchool().Popular != GameData.GetMySchool().PopularPreGame || GameData.GetMySchool().Cooporate > GameData.GetMySchool().CooporatePreGame) {
			//人気変化時
			eventMessageListener = ShowPopularMessage;
			return true;
		} else if (ConfigData.Instance.AdviceOn && !ConfigData.GetAdviceFlag(ConfigData.AdviceKey.GameEnergy) && CheckEnergyInGame() && GameData.IsTournamentNow()) {
			eventMessageListener = ShowGameEnergyAdvice;
			return true;
		}
		return false;
	}

	//試合後のイベント(途中でやめたとき用)
	private void CheckEventSimple()
	{
		if (CheckEvent(true)) {
			// CheckEvent can return true without setting a handler on this call, so the call is
			// null-conditional.
			eventMessageListener?.Invoke();
		}
	}


	//スタミナ切れの選手確認
	private bool CheckEnergyInGame()
	{
		foreach (Player player in GameData.GetMyPlayers()) {
			// Energy is taken as a percent of Toughness: 40 of 100 is 40, below 50, and one tired
			// player is enough.
			if (player.NowEnergy * 100f / player.Toughness < 50f) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 何らかの大きなイベント(メッセージ飛脚など)があるかチェック
	/// </summary>
	/// <returns>The event.</returns>
	/// <param name="isFromGame">
	/// Is from game.試合経由チェックの場合はtrue、練習経由にはfalse
	/// </param>
	private bool CheckEvent(bool isFromGame)
	{
		//毎日の処理
		foreach (Player player in GameData.GetMyPlayers()) {
			// Daily upkeep runs on every call, before any event check and including calls that
			// return early.
			player.InjurySpan--;

			//GOTの効果消え
			if (player.GrowingCategory > 0 && GameData.NowTurn - player.GrowingStartTurn > 7 && UnityEngine.Random.Range(0, 10) == 1) {
				// Once seven turns have passed, the growth effect ends with a 1 in 10 chance per
				// check.
				player.GrowingCategory = 0;
			}
		}

		//月曜の処理
		if (GameData.NowDayInWeek == 1) {
			// On Mondays, condition change is applied to every player.
			TrainingStrategy changeCondition = new ChangeCondition ();
			foreach (Player player in GameData.GetMyPlayers()) {
				changeCondition.DoTraining (player, null, null);
			}
			//はじめてのプレイ中は進行を止める
			if (GameData.TutorialPhase > 0 && GameData.TutorialPhase < 99) {
				// During tutorial phases 1 to 98, Monday returns false before any dated event is
				// checked.
				return false;
			}
		}
		//4月
		if (GameData.NowMonth == 4 && GameData.NowWeek == 1 && GameData.NowDayInWeek == 1) {
			// Both April steps run before the year-start check, so the new year begins with
			// graduation cleared and the other students swapped in.
			GameData.GetMySchool().IsGraduated = false;
		}
		//4月別学年の生徒追加
		if (GameData.NowMonth == 4 && GameData.NowWeek == 1 && GameData.NowDayInWeek == 1)
		{
			SwapOtherStudents();
		}
		//年初
		if (GameData.IsYearStartDay ()) {
			// From here the first match wins: its handler is stored and true is returned, so the
			// order below sets the priority.
			eventMessageListener = ShowNewYearMessage;
			return true;
		}
		//3年目開始
		if (GameData.NowYear == 3 && GameData.NowMonth == 4 && GameData.NowWeek == 2 && GameData.NowDayInWeek == 2 && _shareKey != SHARE_KEY) {
			// Fires in year 3 only when _shareKey does not match SHARE_KEY.
			eventMessageListener = ShowTrialEndMessage;
			return true;
		}
		//卒業式
		if (GameData.IsGraduateDay (-1)) {
			eventMessageListener = ShowGraduateMessage;
			return true;
		}
		//冬休み
		if (GameData.NowMonth == 12 && GameData.NowWeek == 1 && GameData.NowDayInWeek == 1) {
			eventMessageListener = ShowWinterMessage;
			return true;
		}
		//イベント 冬休み開け
		if (GameData.NowMonth == 2 && GameData.NowWeek == 1 && GameData.NowDayInWeek == 1)
		{
			eventMessageListener = EndWinterMessage;
			return true;
		}
		//年末
		if (GameData.IsYearEndDay (-1)) {
			eventMessageListener = ShowYearEndMessage;
			return true;
		}
		// Tournament schedules are checked and cleared before the lottery test.
		CheckRemainTournamentSchedule();
		ClearTournamentSchedule ();
		if (GameData.IsLotteryTurn (GameData.NowTurn)) {
			eventMessageListener = ShowLotteryMessage;
			return true;
		}
		//ガチャ確認
		if (GameData.NowMonth == 5 && GameData.NowWeek == 1 && GameData.NowDayInWeek == 1) {
			newItems = CheckNewItem();
			if (newItems != null) {
				eventMessageListener = ShowItemEventMessage;
				return true;
			}
		}
		//3年のドラフト対象者チェック
		if (GameData.NowMonth == 11 && GameData.NowWeek == 3 && GameData.NowDayInWeek == 1) {
			// eventPersonList is shared with CheckTrouble below, and the draft list is used only
			// when it is nonempty.
			eventPersonList = CheckDraftPlayer ();
			if (eventPersonList.Count > 0) {
				eventMessageListener = ShowDraftEventMessage;
				return true;
			}
		}
		//月曜の処理
		if (CheckMondayEvent()) {
			return true;
		}

		//９人集まらない
		if (GameData.IsLotteryTurn(GameData.NowTurn - 2) && CountHealthPlayer() < 9) {
			// Both checks use the turn two before a lottery turn. The nine-player check comes
			// first and so takes priority, and October skips the monthly dialog.
			eventMessageListener = DoHealthNineEvent;
			return true;
		}
		//1か月毎ダイアログ
		if (GameData.IsLotteryTurn (GameData.NowTurn - 2) && GameData.NowMonth != 10) {
			eventMessageListener = ShowSpecialTrainingMessage;
			return true;
		}
		//特訓終了
		if (GameData.GetMySchool ().SpecialTrainingId > 0 && GameData.IsLotteryTurn (GameData.NowTurn - 9)) {
			eventMessageListener = CompleteSpecialTraining;
			return true;
		}
		//事故イベント
		Player injuredPlayer = CheckInjury (isFromGame);
		// isFromGame is used only by the injury check.
		if (injuredPlayer != null) {
			eventMessageListener = ShowInjuryMessage;
			injuryPlayer = injuredPlayer;
			return true;
		}
		// recoverPlayerList is reused by CheckReturnClub below, so the recovery list is tested
		// right after it is filled.
		CheckRecovery ();
		//復活
		if (recoverPlayerList != null && recoverPlayerList.Count > 0) {
			eventMessageListener = ShowRecoverMessage;
			return true;
		}
		//トラブルイベント
		CheckTrouble();
		if (eventPersonList != null && eventPersonList.Count > 0) {
			// A trouble event picks one of two fight messages at even odds.
			if (UnityEngine.Random.Range(0, 2) == 0) {
				eventMessageListener = ShowPreFightMessage;
			} else {
				eventMessageListener = ShowFightMessage;
			}
			return true;
		}
		//復帰者イベント
		CheckReturnClub();
		if (recoverPlayerList != null && recoverPlayerList.Count > 0) {
			eventMessageListener = ShowReturnClubMessage;
			return true;
		}
		//アドバイス
		if (ConfigData.Instance.AdviceOn) {
			// Advice events come last, and each appears while its flag is unset.
			if (!ConfigData.AdviceFlags[ConfigData.AdviceKey.MultiSelect]) {
				eventMessageListener = ShowMultiSelectAdvice;
				return true;
			}
			if (!ConfigData.AdviceFlags[ConfigData.AdviceKey.TrainingInfoButton] && GameData.NowDayInWeek == 1) {
				eventMessageListener = ShowTrainingInfoButtonAdvice;
				return true;
			}
			if (!ConfigData.AdviceFlags[ConfigData.AdviceKey.SpecialGrowing] && GetSpecialGrowingPlayer() != null) {
				eventMessageListener = ShowSpecialGrowingAdvice;
				return true;
			}
			if (!ConfigData.GetAdviceFlag(ConfigData.AdviceKey.TrainingGame) && GameData.NowMonth == 5 && GameData.NowDayInWeek == 1) {
				eventMessageListener = ShowTrainingGameAdvice;
				return true;
			}
			if (!ConfigData.GetAdviceFlag(ConfigData.AdviceKey.Rusty) && GameData.NowDayInWeek == 1) {
				eventMessageListener = ShowRustyAdvice;
				return true;
			}
		}
		// With no event, the listener is cleared so that an old handler is not invoked.
		eventMessageListener = null;
		return false;
	}

	/// <summary>
	/// 9人集まる前の選択で9人以下になったときの判定
	/// </summary>
	private void CheckHealthNineEvent()
	{
		
		// Acts only when fewer than nine players are healthy and a game is scheduled this week or
		// next.
		if (CountHealthPlayer() < 9) {
			if (GameData.ExistGameScheduleWeek(GameData.NowTurn) || GameData.ExistGameScheduleNextWeek(GameData.NowTurn)) {
				DoHealthNineEvent();
			}
		}
	}

	/// <summary>
	/// 試合の直前で、イベントが起こらずに9人以下なのが発覚したときのイベント
	/// </summary>
	private void DoHealthNineEvent()
	{
		// Any saviors join the roster and the objects are rebuilt; otherwise this month's games
		// are removed.
		List<Player> saviors = CheckSaviors();
		if (saviors != null && saviors.Count > 0) {
			GameData.GetMyPlayers().AddRange(saviors);
			ShowSaviorMessage(saviors);
			ResetAllStudent();
		} else {
			GameData.DeleteGameScheduleMonth(GameData.NowTurn);
			ShowDisableGameMessage();
		}
	}

	/// <summary>
	/// 試合のメッセージを表示したあとの処理
	/// </summary>
	private void ReCheckHealthNine()
	{
		// Checked again after the message; if the team is still short, this month's games are
		// removed.
		if (CountHealthPlayer() < 9) {
			GameData.DeleteGameScheduleMonth(GameData.NowTurn);
			ShowDisableGameMessageAgain();
		}
	}

	/// <summary>
	/// ９人集まらないときの救世主イベント(ＣＰＵにも発生する)
	/// </summary>
	/// <returns>The savior.</returns>
	private List<Player> CheckSaviors()
	{
		List<Player> players = new List<Player>();
		// Half the time no one comes. Otherwise 0, 1 or 2 players come with odds 1/4, 1/2 and 1/4,
		// so the overall odds of an empty list are 5/8.
		if (UnityEngine.Random.Range(0, 2) == 0)
		{
			return players;
		}
		int newCount = UnityEngine.Random.Range(0, 2) + UnityEngine.Random.Range(0, 2);
		if (newCount > 0) {
			players = DataCreater.CreatePlayers (GameData.GetMySchool(), newCount);
		}
		return players;
	}
	//健康な選手数
	private int CountHealthPlayer()
	{	
		int count = 0;
		foreach (Player player in GameData.GetMyPlayers()) {
			// A player counts unless injured or flagged IsSabotage.
			if (!player.IsInjury && !player.IsSabotage) {
				count++;
			}
		}
		return count;
	}
}
