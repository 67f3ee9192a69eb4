using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using DG.Tweening;

#if UNITY_EDITOR
using UnityEditor;
#endif

using Defines;
using SaveData;

////
//// シーンスクリプト
////
//// 練習シーン
////
public partial class TrainingSceneScript : MonoBehaviour
{
	//-----------------------------------------------------
	//
	// 特訓用処理
	//
	//-----------------------------------------------------
	private void GetTeamSkills()
	{
		string txtSkill = "";

		switch (GameData.GetMySchool().SpecialTrainingTeamSkillId)
		{
			case 1:
				txtSkill = "左投手対策";
				break;
			case 2:
				txtSkill = "右横手や下手対策";
				break;
			case 5:
				txtSkill = "カーブ・スライダー対策";
				break;
			case 6:
				txtSkill = "ムービングボール対策";
				break;
			case 7:
				txtSkill = "縦の変化球対策";
				break;
		}
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();
		if (GameData.GetManager().Idea < UnityEngine.Random.Range(-10, 10))
		{
			msgrs.Add(GameData.Support);
			msgs.Add(txtSkill + "は身に付きませんでした。");

			msgrs.Add(GameData.GetManager());
			msgs.Add("うーん、短期間では身につくものではないか…");

			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
		}
		else
		{
			msgrs.Add(GameData.Support);
			msgs.Add(txtSkill + "はバッチリです！");

			msgrs.Add(GameData.GetManager());
			msgs.Add("…よし、これで少し勝ちの目が出てきたな…");


			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
			if (GameData.GetMySchool().IsEntryFinal && GameData.GetManager().CountEntryKoushien == 1)
			{
				transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ShowFirstKoushienSerif;
			}
			else
            if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.SpecialTraining])
			{
				transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ShowSpecialTrainingAdvice;
			}
			else
			{
				transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
			}
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

			switch (GameData.GetMySchool().SpecialTrainingTeamSkillId)
			{
				case 1:
					if (!GameData.GetMySchool().TeamSkills.Contains(TeamSkill.CounterLeftArm))
					{
						GameData.GetMySchool().TeamSkills.Add(TeamSkill.CounterLeftArm);
					}
					break;
				case 2:
					if (!GameData.GetMySchool().TeamSkills.Contains(TeamSkill.CounterRightSide))
					{
						GameData.GetMySchool().TeamSkills.Add(TeamSkill.CounterRightSide);
					}
					break;
				case 5:
					if (!GameData.GetMySchool().TeamSkills.Contains(TeamSkill.CounterSlider))
					{
						GameData.GetMySchool().TeamSkills.Add(TeamSkill.CounterSlider);
					}
					break;
				case 6:
					if (!GameData.GetMySchool().TeamSkills.Contains(TeamSkill.CounterMovingBall))
					{
						GameData.GetMySchool().TeamSkills.Add(TeamSkill.CounterMovingBall);
					}
					break;
				case 7:
					if (!GameData.GetMySchool().TeamSkills.Contains(TeamSkill.CounterFallBall))
					{
						GameData.GetMySchool().TeamSkills.Add(TeamSkill.CounterFallBall);
					}
					break;
			}
		}
		// 体力消費
		foreach (Player pl in GameData.GetMyPlayers())
		{
			pl.NowEnergy -= 30;
		}
	}
	// はじめての甲子園配属後、初練習での選手の初発言
	private void ShowFirstKoushienSerif()
	{
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.GetMyPlayers()[0]);
		msgs.Add("信じられない。俺たちが甲子園に行くなんて…\nヤバい、出発は明後日だってのにもうワクワクして眠れない…");
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
	}

	private void ShowRivalPanel()
	{
		GameData.IsSelectSpecialTrainingMode = true;
		SceneManager.LoadScene("TournamentScene");
	}

	private void SetCounterRival()
	{
		SchoolDao sdao = new SchoolDao();
		School rival = sdao.LoadSchool(GameData.GetMySchool().SpecialTrainingRivalId);
		string txtRival = rival == null ? "あの高校" : rival.Name;

		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.GetManager());
		if (GameData.GetManager().Idea < UnityEngine.Random.Range(-10, 10))
		{
			msgs.Add("うーん、" +  txtRival + "、全く隙が見つからない…");
		}
		else
		{
			msgs.Add("…よし、" + txtRival + "の情報は集まった。少し勝ちの目が出てきたな…");
			GameData.GetMySchool().CounteredRivalId = GameData.GetMySchool().SpecialTrainingRivalId;

		}

		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		if (GameData.GetMySchool().IsEntryFinal && GameData.GetManager().CountEntryKoushien == 1)
		{
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ShowFirstKoushienSerif;
		}
		else
		if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.SpecialTraining])
		{
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ShowSpecialTrainingAdvice;
		}
		else
		{
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		}
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);


		// 体力消費
		foreach (Player pl in GameData.GetMyPlayers())
		{
			pl.NowEnergy -= 25;
		}
	}


	//-----------------------------------------------------
	//
	// イベント用処理
	//
	//-----------------------------------------------------

	// 入れ替わり事件
	private void SwapOtherStudents()
	{
		SchoolDao dao = new SchoolDao();
		PlayerManager.SwapOtherSchoolPlayers(dao.LoadSchools(GameData.GetMySchool().StateId), null, true);
	}
	// 人気変動メッセージ
	private void ShowPopularMessage()
	{
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.Support);

		int val = Math.Abs(GameData.GetMySchool().Popular - GameData.GetMySchool().PopularPreGame);
		if (GameData.GetMySchool().Popular > GameData.GetMySchool().PopularPreGame)
		{
			string txt = "";
			if(GameData.GetMySchool().PopularEventText != "")
			{
				txt = GameData.GetMySchool().PopularEventText + "で、";
			}
			msgs.Add(txt + "我が校があちこちで話題になってるようです！\n（人気が" + val.ToString() + "上がった）");
		}
		else if (GameData.GetMySchool().Popular < GameData.GetMySchool().PopularPreGame)
		{
			string txt = "";
			if (GameData.GetMySchool().PopularEventText != "")
			{
				txt = GameData.GetMySchool().PopularEventText;
			}
			else
			{
				txt = "前評判の割に早々と負けてしまったため、周囲で失望の声が上がっています…。";
			}
			msgs.Add(txt + "\n（人気が" + val.ToString() + "下がった）");
		}
		if (GameData.GetMySchool().Cooporate > GameData.GetMySchool().CooporatePreGame)
		{
			int cooVal = GameData.GetMySchool().Cooporate - GameData.GetMySchool().CooporatePreGame;
			msgrs.Add(GameData.Support);
			msgs.Add("野球部の躍進を受けて、学校や父兄の皆さんも急遽バックアップに乗り出す動きがあります。\n（後援が" + cooVal.ToString() + "上がった）");
		}

		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();

		if (GameData.GetMySchool().Popular < GameData.GetMySchool().PopularPreGame)
		{
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad, 0);
		}
		else
		{
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Grad, 0);
		}
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = CheckEventSimple;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

		GameData.GetMySchool().PopularPreGame = GameData.GetMySchool().Popular;
		GameData.GetMySchool().PopularEventText = "";
		GameData.GetMySchool().CooporatePreGame = GameData.GetMySchool().Cooporate;
	}
	// 4月の新学期メッセージ
	private void ShowNewYearMessage()
	{
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.Support);
		msgs.Add("今日から新学期です。どんな新入生が来るか楽しみですね！");

		if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.Popular] && GameData.GetMySchool().Popular > 7 && GameData.NowYear > 1)
		{
			ConfigData.AdviceFlags[ConfigData.AdviceKey.Popular] = true;
			msgrs.Add(GameData.Support);
			msgs.Add("我が校の人気は高いので、優秀な生徒が集まりやすくなっています。今現在の人気で来る生徒もいれば、夏の人気を見て来る生徒もいます。");
		}

		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = CreateNewPlayers;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
	}
	// 体験版終了メッセージ
	private void ShowTrialEndMessage()
	{
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.Support);
		msgrs.Add(GameData.Support);
		msgs.Add("ありがとうございました。体験版でのプレイはここまでです。\nここより先の展開を楽しまれる場合は、シェアウェアキーをご購入ください。");
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = DoBetaEnding;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
	}
	// 部員卒業メッセージ
	private void ShowGraduateMessage()
	{
		GameData.GetMySchool().IsGraduated = true;
		GameData.GetMySchool().TeamSkills.Clear();				// 特訓用チームスキルの特技分を忘れる
		GameData.GetMySchool().CounteredRivalId = 0;			// 特訓用対戦校指定の対策をクリアする
		GameData.GetMySchool().PopularSummer = GameData.GetMySchool().Popular;		// 夏対戦時の人気を初期化する

		foreach (Player pl in GameData.GetMyPlayers())
		{
			if (pl.NowPosition == -1)
			{
				pl.NowPosition = 0;
			}
		}


		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.Support);
		msgs.Add("今日で３年生は引退ですね。\n監督もお疲れさまでした。");
		string txt = "";
		if (UnityEngine.Random.Range(0, 2) == 1)
		{
			if (UnityEngine.Random.Range(0, 2) == 1 && GameData.GetManager().Humanity < 10)
			{
				GameData.GetManager().Humanity += 1;
				txt = "\n（人間性が上がった）";
			}
			else
			{
				if (GameData.GetManager().Idea < 10)
				{
					GameData.GetManager().Idea += 1;
					txt = "\n（創造性が上がった）";
				}
			}
		}
		msgrs.Add(GameData.GetManager());		// 監督の発言
		msgs.Add("短い間だったが、色々あった。俺も彼らに学ばせてもらったな…。" + txt);

		if (GameData.NowYear >= 10)
		{
			msgrs.Add(GameData.GetManager());
			string msg = "とうとう、退任の時が来た。長いようであっと言う間でもあったような時間。今日で見納めとなると、古びた用具室やただの植え込みと言ったお馴染みの景色に、いちいち感慨を覚える。";
			msgs.Add(msg);
			msgrs.Add(GameData.GetManager());
			msg = "私はこの時間、この場所で、何かを残せただろうか…";
			msgs.Add(msg);
		}

		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		if (GameData.NowYear >= 10)
		{
			//引退時の評価を作成する
			AssessPlayersFuture(GameData.GetMyPlayers(), false);
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = GoEnding;

		}
		else
		{
			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = DoRefreshStudents;
		}
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
	}

	// 寒冷地はグラウンドが雪で使えないメッセージ
	private void ShowWinterMessage()
	{
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.Support);
		string txt = "冬場は自主トレ中心に限られた練習しかできません。";
		int areaId = GameDictionalies.GetArea(GameData.GetMySchool().StateId);
		bool isBodyTrainingOnly = false;
		if (!GameData.GetMySchool().hasItem(3))
		{
			if (areaId == 1 || areaId == 2 || areaId == 4)
			{
                if (GameData.GetMySchool().Cooporate <= 7)
                {
				    txt += "ここは雪深く、設備もないので、ひたすら身体を鍛えるしかありませんね。";
					msgs.Add(txt);
					msgrs.Add(GameData.Support);
					txt = "苦しい時期ですが、皆の意志の力を信じましょう！";
					msgs.Add(txt);
					GameData.GetMySchool().WinterTrainingId = 1;
					transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
					DspScheduleMessage(GameData.NowDayInWeek);
					isBodyTrainingOnly = true;
                }
			}
		}
		if (!isBodyTrainingOnly)
		{
			selectableWinterTrainings = new List<int>();
			selectableWinterTrainings.Add(1);
			if (areaId == 1 || areaId == 2 || areaId == 4)
			{
				txt += "ここは雪深いのでグラウンドは使えません。";
			}
			else
			{
				selectableWinterTrainings.Add(2);
			}

			if (GameData.GetMySchool().hasItem(3))
			{
				txt += "でも我が校には屋内練習場があるので、恵まれてる方ですね。";
				selectableWinterTrainings.Add(3);
			}

			msgs.Add(txt);

			if(GameData.GetMySchool().Cooporate > 7)
			{
				msgrs.Add(GameData.Support);
				txt = "監督が以前話していた、他のクラブのトレーニングに参加させてもらう件、今なら実現できそうです。";
				selectableWinterTrainings.Add(4);
				msgs.Add(txt);
			}

			transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ShowWinterMessage2;
		}
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
	}
	private void ShowWinterMessage2()
	{
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.Support);
		string txt = "何をさせましょうか？";
		msgs.Add(txt);

		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = SelectWinterTraining;
		List<string> opts = new List<string>();
		List<string> optionExplains = new List<string>();
		opts.Add("身体力強化");
		optionExplains.Add("身体を鍛えることに終始します。学校に筋トレ用具があると有効です。軍人タイプの生徒向きです。");
		if (selectableWinterTrainings.Contains(2))
		{
			opts.Add("身体＋守備強化");
			optionExplains.Add("身体も鍛えますが外で守備練習もします。監督の守備指導力の影響を受けます。職人タイプの生徒向きです。");
		}
		if (selectableWinterTrainings.Contains(3))
		{
			opts.Add("身体＋打撃強化");
			optionExplains.Add("屋内練習場で身体を鍛えるとともにバットを振り込みます。監督の打撃指導力の影響を受けます。王様タイプの生徒向きです。");
		}
		if (selectableWinterTrainings.Contains(4))
		{
			opts.Add("他のクラブに参加");
			optionExplains.Add("他のクラブに参加させてもらい一緒に鍛えます。動きを分析する学者タイプの生徒向きです。");
		}
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().OptionExplains = optionExplains.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowSelectMessage(opts.ToArray());
	}

	private void SelectWinterTraining()
	{
		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();

		msgrs.Add(GameData.Support);
		int index = transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().GetSelectedOption();
		GameData.GetMySchool().WinterTrainingId = selectableWinterTrainings[index];
		string txt = "苦しい時期ですが、皆の意志の力を信じましょう！";
		switch(GameData.GetMySchool().WinterTrainingId)
		{
			case 2:
				txt = "寒くてもボールを常に触っていた方がいいですよね。頑張りましょう。";
				break;
			case 3:
				txt = "屋内練習場がありがたいですね。春が楽しみです。";
				break;
			case 4:
				txt = "面白い試みですね。春が楽しみです。";
				break;
		}
		msgs.Add(txt);

		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
		DspScheduleMessage(GameData.NowDayInWeek);
	}
	private void DoWinterTraining(TrainingStrategy training, TrainingResultLog log)
	{

		Rest rest = new Rest();

	
		foreach (Player pl in GameData.GetMyPlayers())
		{
			if (pl.IsInjury || pl.IsSabotage)
			{
				RestPlayer(pl, rest, log);
			}
			else
			{
				training.DoTraining(pl, GameData.GetManager(), log);
			}
		}

	}
	private void EndWinterMessage()
	{
		CompleteWinterTraining();

		List<string> msgs = new List<string>();
		List<Person> msgrs = new List<Person>();
		msgrs.Add(GameData.Support);
		msgs.Add("２月になりました。まだ寒いですが、待ちに待った球春ですね！");
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = msgrs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = msgs.ToArray();
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = ChangePropotionEvent;
		transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
		// 練習選手のRaw値を更新しておく
		UpdateAllRawPlayers();

		//現在日付やボタンの表示を更新
		viewDate.SetDate(GameData.NowYear, GameData.NowMonth, GameData.NowWeek);
		OnSelectDay(GameData.NowDayInWeek);
		//DspScheduleMessageは、投げるボールの時に適用されるので、OnSelectDayで表示したい曜日に変更した後に適用する
		DspScheduleMessage(GameData.NowDayInWeek);

	}

	// ポジションが変わる可能性がある選手の選定
	private void ChangePropotionEvent()
	{
		List<Player> chgPlayers = new List<Player>();
		foreach (Player pl in GameData.GetMyPlayers())
		{
			if (UnityEngine.Random.Range(0, 6) == 0)
			{
				chgPlayers.Add(pl);
			}
		}

		if(chgPlayers.Count > 0)
        {
			ShowChangePropotionMessage(chgPlayers, 0);
        }

	}
}
