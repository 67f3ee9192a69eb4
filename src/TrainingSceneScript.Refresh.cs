/*
 * Builds and refreshes the weekly training screen: one row object per team player, sorted into a
 * rest list or one of the training-place panes, plus each pane's training and leader dropdowns.
 * StartCommon (or ReStart, which clears the old rows first) rebuilds everything for the current
 * week. RefreshDay then applies the plan, leaders and player positions stored for the day in
 * operateDay, which the row-placement code also reads. BtnNextClick saves the plan, advances time
 * by a day, a week or up to the next event, and shows a result pane whose close handler runs once
 * and then sends the game on to a tournament, a practice match or the next day. CheckNewItem picks
 * at random which facility items a school gains.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.SceneManagement;
using System.Linq;
using Training;

public partial class TrainingSceneScript : MonoBehaviour {

    /// <summary>
    /// Syncs the heart-match and motivation toggle buttons and icons with ConfigData: sprite index
    /// 1 is used when the flag is on and 0 when off. Every row in rawPlayers must have children
    /// named IconHeart and IconMotivation, because Transform.Find returns null for a missing child
    /// and the SetActive call would then throw.
    /// </summary>
    private void RefreshRawPlayerIcon() {
        // Both blocks read the flags at call time, so calling this after changing ConfigData is
        // all that is needed to redraw every row.
        if (ConfigData.IsShowHeartMatch) {
            btnHeartMatch.sprite = btnHeartSprite[1];
            foreach (GameObject rawPlayer in rawPlayers) {
                rawPlayer.transform.Find("IconHeart").gameObject.SetActive(true);
            }
        } else {
            btnHeartMatch.sprite = btnHeartSprite[0];
            foreach (GameObject rawPlayer in rawPlayers) {
                rawPlayer.transform.Find("IconHeart").gameObject.SetActive(false);
            }
        }

        if (ConfigData.IsShowMotivation) {
            btnMotivation.sprite = btnMotivationSprite[1];
            foreach (GameObject rawPlayer in rawPlayers) {
                rawPlayer.transform.Find("IconMotivation").gameObject.SetActive(true);
            }
        } else {
            btnMotivation.sprite = btnMotivationSprite[0];
            foreach (GameObject rawPlayer in rawPlayers) {
                rawPlayer.transform.Find("IconMotivation").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the rows from the rest list and from each place's training list, and the leaders from
    /// each place, then rebuilds the screen through StartCommon with refresh set to true.
    /// </summary>
    public void ReStart() {
        GameObjectUtil.ClearListChild(transform.Find("Panel").Find("ScrollRest").Find("Viewport").Find("Content"));
        for (int i = 1; i <= MAX_PLACES; i++) {
            int idx = i - 1;
            GameObjectUtil.ClearListChild(paneTrainPlaceRTfs[idx].transform.Find("ScrollTrain").Find("Viewport").Find("Content"));
            paneTrainPlaceRTfs[idx].transform.Find("SelectLeader").GetComponent<SelectLeaderScript>().RemoveLeaders();
        }

        StartCommon(true);
    }

    /// <summary>
    /// Rebuilds the whole screen for the current week; isRefresh is only passed on to RefreshDay
    /// and from there to each DropFieldScript.Arrange call.
    /// </summary>
    public void StartCommon(bool isRefresh) {
        GameData.IsSelectSpecialTrainingMode = false;
        GameData.IsTutorialWaiting = false;

        viewDate.SetDate(GameData.NowYear, GameData.NowMonth, GameData.NowWeek);
        transform.Find("Panel").Find("DspSchoolName").GetComponent<Text>().text = GameData.GetMySchool().Name;

        // Leader dropdowns are refilled here, before RefreshDay hands each pane's
        // SelectLeaderScript the leader stored for the day.
        RefreshLeaders();

        rawPlayers.Clear();

        // 前のシーンで残ってしまったRawplayerを削除
        foreach (Player player in GameData.GetMyPlayers()) {
            Destroy(GetRawPlayer(player));
        }

        // 操作日を今日に
        operateDay = GameData.NowDayInWeek;

        //Rawplayer生成
        var prePlayer = (GameObject)Resources.Load("RawPlayer");
        // operateDay was already set to today, so PutPlayerRawToField, called from
        // CreatePlayerRaw, parents each new row under the pane for today's assignment or under the
        // rest list.
        for (int i = 0; i < GameData.GetMyPlayers().Count; i++) {
            rawPlayers.Add(CreatePlayerRaw(prePlayer, GameData.GetMyPlayers()[i]));
        }

        // 練習開始ボタンの有効／無効を判断
        SetTrainingPlayers();

        // 大会中なら大会予定表示 or 練習試合日程
        if (TournamentManager.IsExistTournament()) {
            transform.Find("Top/Tournament").gameObject.SetActive(true);
            transform.Find("Top/Match").gameObject.SetActive(false);
        } else {
            transform.Find("Top/Tournament").gameObject.SetActive(false);
            transform.Find("Top/Match").gameObject.SetActive(true);
        }

        // Sets each place's cost label and shows or hides the first three panes by owned item
        // before the place scrollers are initialised.
        ResetPlaces();

        // 練習ペイン作成
        trainingPlaceRect.Init();
        trainingPlaceScrollerLeft.Init();
        trainingPlaceScrollerRight.Init();

        // サポート管理情報・メッセージをセット
        transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetSupportManager(GameData.Support, true);

        // Rebuilds every pane's training dropdown and TrainingList before RefreshDay selects the
        // stored plans, which depend on the item-based option set.
        ResetSelectTraining();

        transform.Find("PaneSchoolList").GetComponent<PaneSchoolListScript>().ClearSchoolList();

        // 全選手をリマインドして再配置
        RefreshDay(isRefresh);

        // ハートマッチ＆モチベーションアイコンの描画
        RefreshRawPlayerIcon();

        // BGM is switched only when the sound manager is not already in the training category, so
        // calling StartCommon again within the scene does not restart the music.
        if (StartSceneScript.Instance.AudioBgm.gameObject.GetComponent<SoundManager>().BgmSceneCategory != SoundManager.SceneCategory.TrainingScene) {
            StartSceneScript.Instance.AudioBgm.gameObject.GetComponent<SoundManager>().BgmSceneCategory = SoundManager.SceneCategory.TrainingScene;

            // Months 6 to 8 get one clip and every other month the other; nowBgmTitle records the
            // resource name that was loaded.
            if (GameData.NowMonth == 6 || GameData.NowMonth == 7 || GameData.NowMonth == 8) {
                StartSceneScript.Instance.AudioBgm.clip = Resources.Load("Sounds/bgm_疾走", typeof(AudioClip)) as AudioClip;
                StartSceneScript.Instance.AudioBgm.Play();
                nowBgmTitle = "bgm_疾走";
            } else
            {
                StartSceneScript.Instance.AudioBgm.clip = Resources.Load("Sounds/bgm_ブランチ・タイム", typeof(AudioClip)) as AudioClip;
                StartSceneScript.Instance.AudioBgm.Play();
                nowBgmTitle = "bgm_ブランチ・タイム";
            }
        }
    }
        
    /// <summary>
    /// Rebuilds the training options of every place, with place ids running from 1 to MAX_PLACES.
    /// </summary>
    private void ResetSelectTraining()
    {
        // 練習/場所Ddf初期化
        for (int i = 0; i < MAX_PLACES; i++)
        {
            ResetSelectTraining(i+1);
        }
    }

    /// <summary>
    /// Fills a place's dropdown labels (ddList) and the matching strategies
    /// (SelectTrainingScript.TrainingList, stList) in the same order, index for index. Example for
    /// place 2 with item 4 owned: index 0 is the unused entry paired with null, indexes 1 to 4 are
    /// BaseRunning, CatchBall, Pepper and TeeBatting, index 5 is MachineBatting2, and index 6 is
    /// FreeBatting3. Without item 4, FreeBatting3 moves to index 5 and every later entry shifts
    /// down one.
    /// </summary>
    private void ResetSelectTraining(int placeId)
    {
        int idx = placeId - 1;

        var goSelectTraining = paneTrainPlaceRTfs[idx].transform.Find("SelectTraining");
        var ddSelectTraining = goSelectTraining.GetComponent<Dropdown>();
        ddSelectTraining.ClearOptions();
        var ddList = new List<string>();
        var stList = goSelectTraining.GetComponent<Training.SelectTrainingScript>().TrainingList;
        stList.Clear();
        // Index 0 is always the unused option, and its strategy slot is null.
        ddList.Add("（使用せず）");
        stList.Add(null);
        // Places 1 and 2 share one menu; place 1 gets the Large strategy variants for machine
        // batting, free batting, knocks and the inner game.
        if (placeId == 1 || placeId == 2) {
            //球場/球場Sの場合
            ddList.Add("ベースランニング");
            ddList.Add("キャッチボール");
            ddList.Add("トスバッティング");
            ddList.Add("ティー打撃");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.BaseRunning));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.CatchBall));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Pepper));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.TeeBatting));

            // Item 4 adds one extra entry at places 1 to 4, so every later index in those menus
            // depends on this check.
            if (GameData.GetMySchool().hasItem(4)) {
                // マシン打撃があれば
                if (placeId == 1) {
                    ddList.Add("マシン打撃(大)");
                    stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.MachineBattingLarge));
                } else {
                    ddList.Add("マシン打撃");
                    stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.MachineBatting2));
                }
            }

            if (placeId == 1) {
                ddList.Add("フリー打撃(大)");
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.FreeBattingLarge));
            } else {
                ddList.Add("フリー打撃");
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.FreeBatting3));
            }
            ddList.Add("バント");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Bant));
            if (placeId == 1) {
                ddList.Add("シートノック(大)");
                ddList.Add("ケースノック(大)");
            } else {
                ddList.Add("シートノック");
                ddList.Add("ケースノック");
            }
            ddList.Add("投球練習");
            ddList.Add("変化球練習");
            ddList.Add("牽制");
            ddList.Add("牽制ｖｓ盗塁");

            // The knock and pitching labels were added above as a block, so these strategy adds
            // must keep exactly the same order to stay aligned with them.
            if (placeId == 1) {
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.KnockLarge));
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.CaseKnockLarge));
            } else {
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Knock));
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.CaseKnock));
            }
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Pitching));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.PitchingBreakingBall));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.PickOff1));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.PickOff));

            if (placeId == 1) {
                ddList.Add("紅白戦(大)");
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.InnerGameLarge));
            } else {
                ddList.Add("紅白戦");
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.InnerGame));
            }
        } else if (placeId == 3) {
            //グランド
            ddList.Add("ダッシュ");
            ddList.Add("筋力トレーニング");
            ddList.Add("素振り");
            ddList.Add("トスバッティング");
            ddList.Add("ティー打撃");

            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Sprint));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Muscle));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Swing));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Pepper));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.TeeBatting));

            if (GameData.GetMySchool().hasItem(4)) {
                // マシン打撃があれば
                ddList.Add("マシン打撃");
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.MachineBatting2));
            }

            ddList.Add("バント");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Bant));
            ddList.Add("キャッチボール");
            ddList.Add("テニスボールノック");
            ddList.Add("内野ノック");
            ddList.Add("シャドウピッチ");
            ddList.Add("投球練習");
            ddList.Add("変化球練習");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.CatchBall));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.KnockTennis));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.KnockInfield));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.ShadowPitching));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Pitching));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.PitchingBreakingBall));
        } else if (placeId == 4) {
            //坂
            ddList.Add("ランニング");
            ddList.Add("ダッシュ");
            ddList.Add("ベースランニング");
            ddList.Add("素振り");
            ddList.Add("トスバッティング");
            ddList.Add("ティー打撃");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Running));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Sprint));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.BaseRunning));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Swing));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Pepper));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.TeeBatting));

            if (GameData.GetMySchool().hasItem(4)) {
                // マシン打撃があれば
                ddList.Add("マシン打撃");
                stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.MachineBatting2));
            }

            ddList.Add("バント");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Bant));

            ddList.Add("キャッチボール");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.CatchBall));
            ddList.Add("内野ノック");
            ddList.Add("外野ノック");
            ddList.Add("内野ケースノック");
            ddList.Add("投球練習");
            ddList.Add("変化球練習");
            ddList.Add("牽制");
            ddList.Add("牽制ｖｓ盗塁");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.KnockInfield));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.KnockOutfield));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.CaseKnockInfield));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Pitching));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.PitchingBreakingBall));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.PickOff1));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.PickOff));
        } else if (placeId == 5) {
            //部室
            ddList.Add("筋力トレーニング");
            ddList.Add("テニスボールノック");
            ddList.Add("シャドウピッチ");
            ddList.Add("ミーティング");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Muscle));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.KnockTennis));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.ShadowPitching));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Meeting));
        } else if (placeId == 6) {
            //教室
            ddList.Add("ランニング");
            ddList.Add("ダッシュ");
            ddList.Add("素振り");
            ddList.Add("シャドウピッチ");
            ddList.Add("ミーティング");
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Running));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Sprint));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Swing));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.ShadowPitching));
            stList.Add(GameDictionalies.GetTrainingStrategy(TrainingStrategy.TrainingPlan.Meeting));
        } else {
            // Any other place id gets only these placeholder labels and no strategies beyond the
            // null entry.
            ddList.Add("練習内容（未）");
            ddList.Add("（先に場所を選んでください）");
        }
        // Resetting the value to 0 selects the unused option until RefreshDay applies a stored
        // plan.
        ddSelectTraining.AddOptions(ddList);
        ddSelectTraining.value = 0;
    }

    /// <summary>
    /// Sets the fixed cost label of each of the six panes and decides which of the first three
    /// panes are visible.
    /// </summary>
    private void ResetPlaces() {
        // 練習費用
        paneTrainPlaceRTfs[0].transform.Find("dspCost").GetComponent<Text>().text = "10";
        paneTrainPlaceRTfs[1].transform.Find("dspCost").GetComponent<Text>().text = "8";
        paneTrainPlaceRTfs[2].transform.Find("dspCost").GetComponent<Text>().text = "7";
        paneTrainPlaceRTfs[3].transform.Find("dspCost").GetComponent<Text>().text = "5";
        paneTrainPlaceRTfs[4].transform.Find("dspCost").GetComponent<Text>().text = "3";
        paneTrainPlaceRTfs[5].transform.Find("dspCost").GetComponent<Text>().text = "0";

        // The first three panes start hidden. Item ids 1, 2 and 3 each show pane 0, 1 and 2
        // respectively, so a school owning only item 2 sees pane 1 but not panes 0 and 2. Panes 3
        // to 5 are not touched here.
        paneTrainPlaceRTfs[0].gameObject.SetActive(false);
        paneTrainPlaceRTfs[1].gameObject.SetActive(false);
        paneTrainPlaceRTfs[2].gameObject.SetActive(false);
        // アイテムによる制御
        foreach (Item item in GameData.GetMySchool().ItemList) {
            if (item.Id == 1) {
                paneTrainPlaceRTfs[0].gameObject.SetActive(true);
            } else if (item.Id == 2) {
                paneTrainPlaceRTfs[1].gameObject.SetActive(true);
            } else if (item.Id == 3) {
                paneTrainPlaceRTfs[2].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// GetRawPlayer is called only for its side effect of reparenting each row according to
    /// operateDay; its return value is ignored. RefreshDay then redraws the day.
    /// </summary>
    public void StartDayChange() {
        for (int i = 0; i < GameData.GetMyPlayers().Count; i++) {
            GetRawPlayer(GameData.GetMyPlayers()[i]);
        }
        RefreshDay(true);
    }

    // 責任者を並び替えて、主将/副主将を表示
    public void RefreshLeaders() {
        // 監督/部長
        Manager manager = GameData.GetManager();
        // Each pane's leader list is rebuilt with the manager first at index 0 and selected, then
        // every player whose CaptainInt is 1, then every player whose CaptainInt is 2, in
        // player-list order. Example: one captain and two vice-captains give four entries per
        // pane.
        for (int i = 0; i < MAX_PLACES; i++) {
            var goSelectLeader = paneTrainPlaceRTfs[i].transform.Find("SelectLeader");
            goSelectLeader.GetComponent<SelectLeaderScript>().RemoveLeaders();
            goSelectLeader.GetComponent<SelectLeaderScript>().AddLeader(manager);
            goSelectLeader.GetComponent<Dropdown>().value = 0;
        }

        // 正キャプテン
        foreach (Player player in GameData.GetMyPlayers()) {
            if (player.CaptainInt == 1) {
                for (int i = 0; i < MAX_PLACES; i++) {
                    paneTrainPlaceRTfs[i].transform.Find("SelectLeader").GetComponent<SelectLeaderScript>().AddLeader(player);
                }
            }
        }

        // 副キャプテン
        foreach (Player player in GameData.GetMyPlayers()) {
            if (player.CaptainInt == 2) {
                for (int i = 0; i < MAX_PLACES; i++) {
                    paneTrainPlaceRTfs[i].transform.Find("SelectLeader").GetComponent<SelectLeaderScript>().AddLeader(player);
                }
            }
        }
    }

    /// <summary>
    /// Applies the stored state for operateDay to every place: the chosen training, the chosen
    /// leader and each row's leader match. It then re-arranges all drop fields, recalculates costs,
    /// redraws the day buttons and schedule message, updates the button states, and closes the info
    /// panes.
    /// </summary>
    private void RefreshDay(bool isRefresh) {
        for (int i = 0; i < MAX_PLACES; i++) {
            int placeId = i + 1;
            var sts = paneTrainPlaceRTfs[i].transform.Find("SelectTraining").GetComponent<SelectTrainingScript>();
            // Plans and leaders are looked up by day first and place id second, and place ids
            // start at 1.
            var ts = GameData.TrainingPlans[operateDay][placeId];
            sts.SetSelectedTraining(ts);

            var spl = paneTrainPlaceRTfs[i].transform.Find("SelectLeader").GetComponent<SelectLeaderScript>();
            var leader = GameData.TrainingLeaders[operateDay][placeId];
            spl.SetSelectedLeader(leader);

            // ハートマッチリマインド
            foreach (var rawPlayer in rawPlayers) {
                // A player with no entry for the day gets a null leader match; this runs once for
                // each place, with the same result each time.
                if (rawPlayer.GetComponent<DraggableRawPlayerTr>().Player.TrainingDic.ContainsKey(operateDay) == false) {
                    rawPlayer.GetComponent<DraggableRawPlayerTr>().SetLeadersMatch(null);
                    continue;
                }

                // Only rows whose day assignment equals this place id get this place's leader, so
                // a player assigned to place 3 takes paneTrainPlaceRTfs[2]'s leader.
                if (rawPlayer.GetComponent<DraggableRawPlayerTr>().Player.TrainingDic[operateDay] == placeId) {
                    rawPlayer.GetComponent<DraggableRawPlayerTr>().SetLeadersMatch(leader);
                }
            }
        }

        // Rows were already reparented, and Arrange lays them out in the rest list and then in
        // each training list.
        transform.Find("Panel").Find("ScrollRest").GetComponent<DropFieldScript>().Arrange(isRefresh);
        for (int i = 0; i < MAX_PLACES; i++) {
            paneTrainPlaceRTfs[i].transform.Find("ScrollTrain").GetComponent<DropFieldScript>().Arrange(isRefresh);
        }

        //--- 必要ポイント計算
        RefreshTotalCost();

        //--- 曜日ボタン再生成
        RefreshDayButton();

        //--- 練習試合予定を表示（ボール出たり）
        DspScheduleMessage(operateDay);

        //--- ボタンの有効/無効
        CheckPreviousDay();

        // Info panes are closed each time the day changes.
        transform.Find("PaneTrainingInfo").gameObject.SetActive(false);
        transform.Find("PaneManager").gameObject.SetActive(false);
        transform.Find("PaneSchool").gameObject.SetActive(false);

        //--- 次のイベントを表示
        nowEventText.SetText(GameData.GetNowTargetTournamentStr());
    }

    /// <summary>
    /// Re-applies only the stored training selection for operateDay to each place; dropdown
    /// options, leaders and row placement are left as they are.
    /// </summary>
    private void RefreshTrainingSelect()
    {
        // 完全リセットせず、練習メニューを再取得
        for (int i = 0; i < MAX_PLACES; i++) {
            int placeId = i + 1;
            var sts = paneTrainPlaceRTfs[i].transform.Find("SelectTraining").GetComponent<SelectTrainingScript>();
            var ts = GameData.TrainingPlans[operateDay][placeId];
            sts.SetSelectedTraining(ts);
        }
    }

    /// <summary>
    /// The limit comes from the school's TotalCost, and the current value is GetTotalCost's sum for
    /// the present plan.
    /// </summary>
    public void RefreshTotalCost() {
        viewCosts.SetMaxCost(GameData.GetMySchool().TotalCost);
        viewCosts.SetTotalCost(GetTotalCost());
    }

    /// <summary>
    /// Colours day buttons 1 to DATE_NUM. Example with today 3 and operateDay 5: buttons 1 and 2
    /// get the inactive colour, button 5 gets the select colour, and the rest are active. Texts 1
    /// and 2 are inactive, and the cursor is visible only on day 3.
    /// </summary>
    private void RefreshDayButton() {
        for (int i = 1; i <= DATE_NUM; i++) {
            int imgIdx = i - 1;

            // 色をセット
            if (i == operateDay) {
                // The selected colour takes precedence over the past-day colour, while the text
                // colour below still follows whether the day is past.
                dateButtonImages[imgIdx].color = DAY_BUTTON_SELECT_COLOR;
            } else {
                if (i < GameData.NowDayInWeek) {
                    dateButtonImages[imgIdx].color = DAY_BUTTON_DEACTIVE_COLOR;
                } else {
                    dateButtonImages[imgIdx].color = DAY_BUTTON_ACTIVE_COLOR;
                }
            }

            if (i < GameData.NowDayInWeek) {
                dateButtonTexts[imgIdx].color = DAY_TEXT_DEACTIVE_COLOR;
            } else
            {
                dateButtonTexts[imgIdx].color = DAY_TEXT_ACTIVE_COLOR;
            }

            // カーソル
            if (i == GameData.NowDayInWeek) {
                // The cursor always marks today, not the day being edited; other cursors are made
                // fully transparent.
                dateCursorImages[imgIdx].color = Color.white;
            } else {
                dateCursorImages[imgIdx].color = Color.clear;
            }
        }
    }

    /// <summary>
    /// Chooses a row's parent from the player's assignment for operateDay: a value from 1 to
    /// MAX_PLACES selects that place's training list (3 selects paneTrainPlaceRTfs[2]). A missing
    /// entry or any other value, such as 0, selects the rest list.
    /// </summary>
    private void PutPlayerRawToField(GameObject rawPlayer, Player player) {
        // 移動した先が2軍、またはどの練習場にも入ってなかったら2軍に移動
        if (player.TrainingDic.ContainsKey(operateDay) == false) {
            // No assignment for the day means the player rests.
            rawPlayer.transform.SetParent(transform.Find("Panel").Find("ScrollRest").Find("Viewport").Find("Content"));
            return;
        }

        if (player.TrainingDic[operateDay] > 0 && player.TrainingDic[operateDay] <= MAX_PLACES) {
            int idx = player.TrainingDic[operateDay] - 1;
            rawPlayer.transform.SetParent(paneTrainPlaceRTfs[idx].transform.Find("ScrollTrain").Find("Viewport").Find("Content"));
        } else {
            rawPlayer.transform.SetParent(transform.Find("Panel").Find("ScrollRest").Find("Viewport").Find("Content"));
        }
    }

    /// <summary>
    /// Finds the row whose player has the same Id, reparents it to match the current day as a side
    /// effect, and returns it. It returns null when no row matches.
    /// </summary>
    private GameObject GetRawPlayer(Player player) {
        foreach (var rp in rawPlayers) {
            if (rp.GetComponent<DraggableRawPlayerTr>().Player.Id == player.Id) {
                PutPlayerRawToField(rp, player);
                return rp;
            }
        }
        return null;
    }

    /// <summary>
    /// Instantiates the row under this object and moves it at once to the pane for the player's day
    /// assignment. It then binds the player to the row and draws the name, colours, vitality and
    /// motivation.
    /// </summary>
    private GameObject CreatePlayerRaw(GameObject prePlayer, Player player) {
        GameObject rawPlayer = Instantiate(prePlayer, transform);
        PutPlayerRawToField(rawPlayer, player);
        var rpc = rawPlayer.GetComponent<DraggableRawPlayerTr>();
        rpc.Player = player;
        UpdateRawPlayer(rpc);
        return rawPlayer;
    }

    /// <summary>
    /// Copies the player's current name, injury and sabotage state, training position and energy
    /// against ToughnessWithRusty onto the row, then resets its motivation display.
    /// </summary>
    private void UpdateRawPlayer(DraggableRawPlayerTr rawPlayer) {
        var player = rawPlayer.Player;
        rawPlayer.SetDisplayName(player.NameFullNamePlate);
        rawPlayer.SetColorDisplayName(player.IsInjury, player.IsSabotage);
        rawPlayer.SetPositionColor(player.TrainingPosition);
        rawPlayer.SetVitality(player.NowEnergy, player.ToughnessWithRusty);
        rawPlayer.ResetMotivation();
    }

    /// <summary>
    /// Rows are found by a scene search rather than through rawPlayers; FindObjectsOfType returns
    /// only active objects, so rows under hidden panes are not redrawn.
    /// </summary>
    private void UpdateAllRawPlayers() {
        DraggableRawPlayerTr[] players = FindObjectsOfType<DraggableRawPlayerTr>();
        for (int i = 0; i < players.Length; i++) {
            UpdateRawPlayer(players[i]);
        }
    }

    private void NoFunction() {
    }


    /// <summary>
    /// Stores the chosen time-advance range in ConfigData.ScreenStatus, updating the entry when the
    /// key is present and adding it otherwise.
    /// </summary>
    public void OnDropNextRangeChanged() {
        int val = transform.Find("Panel").Find("DropNextRange").GetComponent<Dropdown>().value;

        // メモリに保存し
        if (ConfigData.ScreenStatus.ContainsKey(ConfigData.ScreenUIKey.TimeAddRange)) {
            ConfigData.ScreenStatus[ConfigData.ScreenUIKey.TimeAddRange] = val;
        } else {
            ConfigData.ScreenStatus.Add(ConfigData.ScreenUIKey.TimeAddRange, val);
        }
    }

    /// <summary>
    /// Saves without advancing time, in the same order BtnNextClick uses: positions and places
    /// first, then the training data.
    /// </summary>
    public void OnBtnSaveClick() {
        // ポジションと場所をセット
        SetTrainingDatasFromTmp();
        // 練習内容リソースデータを保存
        SetTrainingData();
    }

    /// <summary>
    /// range 0 advances one day, 1 advances one week, and any other value advances until the next
    /// event. The resulting log and the player snapshot taken beforehand go to the result pane.
    /// </summary>
    public void BtnNextClick(int range) {
        bool isDebug = false;

        var log = new TrainingResultLog();
        // The snapshot is taken before anything changes, so the result pane can compare players
        // before and after.
        var beforePlayers = GameUtil.CreateTmpPlayerList();

        // ポジションと場所をセット
        SetTrainingDatasFromTmp();
        // 練習内容リソースデータを保存
        SetTrainingData();

        // Compares NowTurn with a bound built from GameData.MAX_WEEK. When the key does not match,
        // a message with the DoBetaEnding callback is shown and the method returns, after the plan
        // has already been saved but before any time passes.
        if (GameData.NowTurn >= 12 * GameData.MAX_WEEK * 7 * 2 + 7 + 1 && _shareKey != SHARE_KEY) { // 完全体験版フラグ
            GetComponent<Main>().ModalPanel.MessageBox(null, "", "体験版でのプレイはここまでです。\nここより先の展開を楽しまれる場合は、シェアウェアキーをご購入ください。", null, null, null, DoBetaEnding, false, "Ok", true, false);
            return;
        }

        transform.Find("PaneSchoolList").gameObject.SetActive(false);

        // If the plan fails CheckTraining, no time passes; only the focus pane is hidden.
        if (CheckTraining() == false) {
            transform.Find("PaneFocus").gameObject.SetActive(false);
            return;
        }

        switch (range) {
            case 0:
                // 1日
                AddDay(log);
                break;
            case 1:
                // 1週
                AddWeek(log);
                break;
            default:
                // 次の行動まで
                AddDayUntilEvent(log);
                break;
        }

        // Time has passed, so every row's energy and status are redrawn before the result pane
        // opens.
        UpdateAllRawPlayers();
        
        var result = transform.Find("PaneResult").GetComponent<TrainingResult.PaneTrainResultScript>();
        // The close handler redraws the date and costs. On a non-game day it runs the pending
        // event message; on a game day it enters the tournament or a practice match. In both cases
        // it returns the edited day to today. It clears itself at the end, so it runs once per
        // call to BtnNextClick.
        result.CloseEventListener = delegate () {
            viewDate.SetDate(GameData.NowYear, GameData.NowMonth, GameData.NowWeek);
            RefreshTotalCost();

            // On a non-game day, CheckUselessBall runs only when a new ball was obtained and no
            // event message listener is set.
            if (GameData.IsGameDay(-1) == false) {
                if (eventMessageListener != null) {
                    eventMessageListener();
                }
                UpdateAllRawPlayers();
                if (log.IsGetNewBall && eventMessageListener == null) {
                    CheckUselessBall();
                }
            } else {
                //-------- 大会日であれば
                //セレクト画面に戻す
                if (GameData.GetNowGameSchedule(GameData.NowTurn).IsTournament) {
                    // The flag is set before loading TournamentScene. LoadScene takes effect on
                    // the next frame, so the rest of this handler still runs.
                    GameData.IsStartingTournamentGame = true;
                    SceneManager.LoadScene("TournamentScene");
                } else {
                    // 練習試合日
                    GetComponent<Main>().ModalPanel.MessageBox(null, "練習試合", "練習試合を開始します。", null, null, null, GoGame, false, "Ok", true, false);
                }
            }

            // 操作日を今日に
            OnSelectDay(GameData.NowDayInWeek);
            // Advances the tutorial only when it was waiting at phase 4.
            if (GameData.IsTutorialWaiting && GameData.TutorialPhase == 4) {
                GameData.TutorialPhase++;
                GameData.IsTutorialWaiting = false;
            }
            result.CloseEventListener = null;
        };

        // The result data is filled before the pane is activated; the handler above was attached
        // before this point.
        result.CheckAndAddLogs(beforePlayers, log);
        result.SetResult(log, isDebug);
        result.gameObject.SetActive(true);
    }

    /// <summary>
    /// Callback for the practice-match message box; it leaves this scene for the game scene.
    /// </summary>
    public void GoGame() {
        SceneManager.LoadScene("GameScene");
    }

    /// <summary>
    /// Picks items the school gains, or returns null. A purchase needs Cooporate plus Money of at
    /// least 10 plus the number of owned items; for example, with 3 items owned the sum must reach
    /// 13. The method returns null when all ids 1 to 8 are owned.
    /// </summary>
    private Item[] CheckNewItem() {
        if (GameData.GetMySchool().Cooporate + GameData.GetMySchool().Money < 10 + GameData.GetMySchool().ItemList.Count) {
            return null;
        }

        // Both lists start from fixed id sets and drop owned ids; List.Remove ignores an id it
        // does not contain.
        var itemNumberAllList = new int[] { 1, 2, 3, 4, 5, 6, 7, 8 };
        var itemNumberMachineList = new int[] { 4, 5, 6, 7, 8 };
        var leftList = new List<int>(itemNumberAllList);
        var leftMachineList = new List<int>(itemNumberMachineList);
        foreach (Item item in GameData.GetMySchool().ItemList) {
            leftList.Remove(item.Id);
            leftMachineList.Remove(item.Id);
        }
        // Random.Range with int bounds excludes the upper bound, so n is a valid index into
        // leftList.
        if (leftList.Count > 0) {
            int n = UnityEngine.Random.Range(0, leftList.Count);
            if (leftList[n] == 1 || leftList[n] == 2 || leftList[n] == 3) {
                // For a public school, ids 1 to 3 are bought only half the time, since
                // Random.Range(0, 2) returns 0 or 1.
                if (GameData.GetMySchool().SchoolTypeEnum == School.SchoolType.Public && UnityEngine.Random.Range(0, 2) == 0) {   // 公共施設は買わないことも
                    return null;
                }
                else {
                    return new Item[] { Item.CreateItem(leftList[n]) };
                }
            } else {
                // A picked id from 4 to 8 comes with the first remaining id of that group in
                // ascending order. Example: owning 1 and 4 and picking 6 leaves 5, 7 and 8, so ids
                // 6 and 5 are returned.
                leftMachineList.Remove(leftList[n]);
                if (leftMachineList.Count > 0) {
                    // When no other id from 4 to 8 remains, only the picked item is returned.
                    return new Item[] { Item.CreateItem(leftList[n]), Item.CreateItem(leftMachineList[0]) };
                } else {
                    return new Item[] { Item.CreateItem(leftList[n]) };
                }
            }
        }
        return null;
    }
}
