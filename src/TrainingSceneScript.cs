/*
 * Drives the training screen: setup on entry, arrow-key shortcuts for advancing days, a
 * step-by-step tutorial, and the tournament-related scheduling helpers. Start runs once when the
 * scene opens. It loads settings, builds training plans if none exist, runs post-match events and
 * stamina recovery when returning from a game, and finally calls StartCommon. Update polls the
 * keyboard each frame, then calls CheckTutorial. CheckTutorial reads GameData.TutorialPhase and
 * shows one tutorial pane per phase. GameData.IsTutorialWaiting stops the same message from being
 * rebuilt on every frame until it is cleared. Each tutorial step fills the shared PaneEventMessage
 * pane and moves the focus overlay and pointing-hand objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Training;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;

public partial class TrainingSceneScript : MonoBehaviour
{
  void Start()
  {
    // Published first so code reached later in Start can already find this scene through the
    // static Instance property.
    TrainingSceneScript.instance = this;
    GameData.PreScene = "TrainingScene";

    // 共有キーを読み込んでおく
    PropertyDao propertyDao = new PropertyDao();
    // The share key is read once here and kept in _shareKey for the rest of the scene.
    this._shareKey = propertyDao.LoadShareKey();

    this.RefreshSound();

    // サウンド設定調整
    if (ConfigData.Instance.MasterOn == false || ConfigData.Instance.MusicOn == false)
    {
      // Music is silenced when either the master switch or the music switch is off; the volume is
      // left unchanged in that case.
      StartSceneScript.Instance.AudioBgm.mute = true;
    }
    else
    {
      StartSceneScript.Instance.AudioBgm.mute = false;
      // The percentage is scaled to at most 0.32. For example, MusicVolume 50 gives 50 / 100 *
      // 0.32 = 0.16.
      StartSceneScript.Instance.AudioBgm.volume = ConfigData.Instance.MusicVolume / 100.0f * 0.32f;
    }

    // VerticalLayoutGroupを起動
    for (int i = 0; i < this.verticalLayouts.Length; i++)
    {
      // Each entry must carry a ContentSizeFitter. If one lacks it, GetComponent returns null and
      // this line throws.
      this.verticalLayouts[i].enabled = true;
      this.verticalLayouts[i].GetComponent<ContentSizeFitter>().enabled = true;
    }

    // 練習予定配列の作成（基本）
    if (GameData.TrainingPlans.ContainsKey(1) == false)
      this.InitTrainingData();

    // An empty temporary plan for day 1 clears the tutorial wait flag, so CheckTutorial can show
    // its next message.
    if (this.tmpTrainingPlans.ContainsKey(1) == false)
    {
      GameData.IsTutorialWaiting = false;
    }

    // リストクリアせずに別ページに飛んで戻って来た場合、リストが無いと画面が真っ白になってしまうので、
    // 上書きしてミスを無くす対応
    this.rawPlayers.Clear();

    // These three panes always start hidden, whatever state they were saved in when the scene was
    // left.
    this.transform.Find("PaneInfo").gameObject.SetActive(false);
    this.transform.Find("PaneManager").gameObject.SetActive(false);
    this.transform.Find("PaneSchool").gameObject.SetActive(false);

    // ゲームから戻った時
    if (GameData.IsFromGame == true)
    {
      // The flag is cleared before any event runs, so a later re-entry to the scene is not treated
      // as a return from a match again.
      GameData.IsFromGame = false;

      // The general event check runs only when no match-related event was shown, so at most one of
      // the two message chains starts here.
      if (this.CheckAfterGameEvent() == false) // 試合関連のイベント
      {
        // The general event check runs only when CheckAfterGameEvent returned false.
        this.CheckEvent(true);
      }

      // 付帯情報
      RecoverAfterTurn(); // 回復

    }
    // StartCommon runs on every entry, after the return-from-game handling above.
    StartCommon(false);

    // Screen settings are loaded from storage only when the time-range key is missing from the
    // in-memory table.
    if (ConfigData.ScreenStatus.ContainsKey(ConfigData.ScreenUIKey.TimeAddRange) == false)
    {
      ScreenDao screenDao = new ScreenDao();
      screenDao.LoadScreen();
    }
    // This is checked again because loading may still not add the key; SetRange is then skipped
    // and the selector keeps its current range.
    if (ConfigData.ScreenStatus.ContainsKey(ConfigData.ScreenUIKey.TimeAddRange))
    {
      this.advanceDates.SetRange(ConfigData.ScreenStatus[ConfigData.ScreenUIKey.TimeAddRange]);
    }

    // An optional callback set elsewhere runs last, after the whole screen is built.
    if (this.eventMessageListener != null)
      this.eventMessageListener();
  }

  //-------------------------------------------------------
  // サウンド更新
  //-------------------------------------------------------
  public void RefreshSound()
  {
    // A missing sound-effect source makes this method do nothing.
    if (this.audioSe == null)
      return;
    if (ConfigData.Instance.MasterOn == false || ConfigData.Instance.SoundOn == false)
    {
      this.audioSe.mute = true;
    }
    else
    {
      this.audioSe.mute = false;
    }
    // Volume is set even while muted, so it is already right when sound is turned back on. For
    // example, SoundVolume 50 gives 50 / 100 * 1.28 = 0.64, and 100 gives 1.28.
    this.audioSe.volume = ConfigData.Instance.SoundVolume / 100.0f * 1.28f;
  }


  //-------------------------------------------------------
  // 体力の回復
  //-------------------------------------------------------
  private void RecoverAfterTurn()
  {
    // Each of the user's players gets about one sixth of their toughness back. The Recover skill
    // value scales this amount up or down.
    foreach (Player entity in GameData.GetMyPlayers())
    {
      // Positive skill rounds down. With toughness 60 and skill 1: 60 * (0.3 + 1.1) / 6 = 14. A
      // negative skill uses the next branch, which rounds up. With skill -1: 60 * (0.95 - 0.15) /
      // 6 = 8. Skill 0 gives 60 / 6 = 10.
      if (entity.GetSpecialSkillValue(Player.Skill.Recover) > 0)
        entity.NowEnergy += Mathf.FloorToInt(entity.ToughnessWithRusty * (0.3f * entity.GetSpecialSkillValue(Player.Skill.Recover) + 1.1f) / 6.0f);
      else if (entity.GetSpecialSkillValue(Player.Skill.Recover) < 0)
        entity.NowEnergy += Mathf.CeilToInt(entity.ToughnessWithRusty * (0.15f * entity.GetSpecialSkillValue(Player.Skill.Recover) + 0.95f) / 6.0f);
      else
        entity.NowEnergy += entity.ToughnessWithRusty / 6;
    }
  }



  //-------------------------------------------------------
  // 更新
  //-------------------------------------------------------
  private void Update()
  {
    // カーソルキー有効（右で進む、上で上げて、下で下げる）
    if (this.advanceDates.isActiveAndEnabled == true && this.advanceDates.transform.Find("AdvanceDate").GetComponent<Image>().raycastTarget == true)
    {
      // Keys are ignored while an event message or result pane is open, so an input cannot advance
      // time behind a dialog.
      if (this.transform.Find("PaneEventMessage").gameObject.activeSelf == false && this.transform.Find("PaneResult").gameObject.activeSelf == false)
      {
        // The modal panel on the Main component also blocks the shortcuts.
        if (this.transform.GetComponent<Main>().ModalPanel.IsPanelActive() == false)
        {
          // Only advancing the day also requires the file pane to be closed. Up and Down still
          // work while it is open.
          if (Input.GetKeyDown(KeyCode.RightArrow) == true && this.transform.Find("PaneFile").gameObject.activeInHierarchy == false)
          {
            this.advanceDates.OnAdvanceDateButtonClick();
          }
          // Up and Down forward to the same handlers as the on-screen buttons.
          if (Input.GetKeyDown(KeyCode.UpArrow) == true)
          {
            this.advanceDates.OnUpButtonClick();
          }
          if (Input.GetKeyDown(KeyCode.DownArrow) == true)
          {
            this.advanceDates.OnDownButtonClick();
          }
        }
      }
    }

    // Runs every frame, even when the key shortcuts are blocked.
    this.CheckTutorial();
  }


  //-------------------------------------------------------
  // チュートリアル用のメッセージ
  //-------------------------------------------------------
  private void CheckTutorial()
  {
    // Turning the tutorial off in the config also moves the phase to 99. Phase 99 has no case
    // below, so nothing is shown afterwards.
    if (ConfigData.Instance.TutorialOn == false)
    {
      GameData.IsTutorialWaiting = false;
      GameData.TutorialPhase = 99;
      return;
    }
    // Each show method sets the wait flag. Without this early return, the same message would be
    // rebuilt on every frame.
    if (GameData.IsTutorialWaiting == true)
    {
      // パネルを閉じたタイミングでセットする
      return;
    }

    // Any phase without a case here shows nothing. This includes 7 and 99.
    switch (GameData.TutorialPhase)
    {
      case 1: // 最初の説明をする 練習メニュー
        this.ShowTutorialMessage1();
        GameData.IsTutorialWaiting = true;
        break;
      case 2: // 生徒を動かしてください
        this.ShowTutorialMessage2();
        GameData.IsTutorialWaiting = true;
        break;
      case 3: // リーダーを決めてください
        this.ShowTutorialMessage3();
        GameData.IsTutorialWaiting = true;
        break;
      case 4: // 時間を1日分進めてください
        this.ShowTutorialMessage4();
        GameData.IsTutorialWaiting = true;
        break;
      case 5: // 一週間分の練習計画立てられます
        this.ShowTutorialMessage5();
        GameData.IsTutorialWaiting = true;
        break;
      case 6: // 月曜からの練習をセットできます
        this.ShowTutorialMessage6();
        GameData.IsTutorialWaiting = true;
        break;
      case 8: // 今週はここまで。改めて選手たちの事をよろしく
        this.ShowTutorialMessage8();
        GameData.IsTutorialWaiting = true;
        break;
    }
  }
  //
  private void ShowTutorialMessage1()
  {
    // Messages and Messengers are parallel arrays: the speaker at index i says message i.
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    messengers.Add(GameData.Support);
    string message = "まず、練習計画を立てましょう。\n";
    message += "監督が既にこのゲームをやっていて、充分ノウハウを知っているなら、説明を省略しますが、どうしますか？";
    messages.Add(message);
    PaneEventMessageScript paneEventMessage = this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
    // The index is reset so the pane starts at the first message rather than wherever the previous
    // message chain stopped.
    paneEventMessage.MessageIndex = 0;
    paneEventMessage.Messengers = messengers.ToArray();
    paneEventMessage.Messages = messages.ToArray();
    paneEventMessage.MessageBackEvent = null;
    paneEventMessage.MessageEndEvent = null;
    // The Yes/No choice continues in ShowTutorialMessage1Answer. The answer decides whether the
    // tutorial goes on or ends at phase 99.
    paneEventMessage.ShowMessageQuestion("チュートリアル", "ゲームの説明を受けますか？", "YesNo", () => { this.ShowTutorialMessage1Answer(true); }, () => { this.ShowTutorialMessage1Answer(false); });
  }
  //
  private void ShowTutorialMessage2()
  {
    // まず、生徒を動かしてください
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    messengers.Add(GameData.Support);
    string message = "画面右の休養リストにいる生徒をドラッグして、練習場所のリストにドロップしてください。\n";
    message += "生徒全員練習場所に移動したら、続きの説明をします。";
    messages.Add(message);
    // This repeats the setup pattern from step 1. These steps re-look-up the pane by name for each
    // property.
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    // Step 2 is the first step to set ImageTypes. The yes branch of step 1 leaves it as it was.
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => { this.NoFunction(); };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ImageTypes = new PaneEventMessageScript.ImageType[] { PaneEventMessageScript.ImageType.Support };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

    PanePlayerDialogs.Instance.ClearDialogView();
    // The right mask is widened to 1000 and shifted 462 left, so the highlighted area spans the
    // rest list and the practice places. That is where players are dragged.
    this.focusScript.right.sizeDelta = new Vector2(1000.0f, this.focusScript.right.sizeDelta.y);
    this.focusScript.right.anchoredPosition -= new Vector2(462.0f, 0);
    // The pointing hands advance one index per step: 0 is hidden and 1 is shown here.
    this.handObjects[0].SetActive(false);
    this.handObjects[1].SetActive(true);
    GameData.IsTutorialWaiting = true;
  }
  //
  private void ShowTutorialMessage3()
  {
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    messengers.Add(GameData.Support);
    // Two speaker entries are added because two messages follow.
    messengers.Add(GameData.Support);
    string message = "選手たちを配置し終わったら、練習時のリーダーも決めてください。いなくても練習できますが、リーダーがいる方が大抵成果が大きくなります。";
    messages.Add(message);
    message = "リーダーの人間性と技術が高いと効果的です。";
    messages.Add(message);
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => { this.NoFunction(); };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

    PanePlayerDialogs.Instance.ClearDialogView();
    // The right mask returns to full screen size, undoing the widening from step 2 before the
    // focus moves to the leader area.
    this.focusScript.right.sizeDelta = new Vector2(1920.0f, 1080.0f);
    this.focusScript.SetFocus(-796 - 0, -418 - 0, 255, 29);
    this.handObjects[1].SetActive(false);
    this.handObjects[2].SetActive(true);
    GameData.IsTutorialWaiting = true;
  }
  //
  private void ShowTutorialMessage4()
  {
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    messengers.Add(GameData.Support);
    string message = "練習設定ができたら、時間を進めてみましょう。『翌日へ』を押してください。\n";
    message += "今は一日ずつ時間が進むよう設定されています。\n";
    messages.Add(message);
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => { this.NoFunction(); };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

    this.transform.Find("PaneManager").gameObject.SetActive(false);
    // Range 0 is set while the message says time moves one day at a time. The step-4 message
    // depends on this setting.
    this.advanceDates.SetRange(0);
    PanePlayerDialogs.Instance.ClearDialogView();
    this.focusScript.SetFocus(681 - 0, 827 - 0, 404, 336);
    this.handObjects[2].SetActive(false);
    this.handObjects[3].SetActive(true);
    GameData.IsTutorialWaiting = true;
  }
  //
  private void ShowTutorialMessage5()
  {
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    messengers.Add(GameData.Support);
    messengers.Add(GameData.Support);
    string message = "この日も同じように練習場所と練習内容、参加選手とリーダーを決める必要があります。\n";
    message += "が、そちらはちょっと置いといて…";
    messages.Add(message);
    message = "実は、時間を進めずに明日以降の練習も設定できるのです。\n";
    message += "『木曜日』でもそれ以外でも、今日より先のボタンを押してください。\n";
    messages.Add(message);
    //
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    // The hand switches only when the message pane is closed, not while it is still being read.
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () =>
      {
        this.handObjects[3].SetActive(false);
        this.handObjects[4].SetActive(true);
      };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

    PanePlayerDialogs.Instance.ClearDialogView();
    this.focusScript.SetFocus(73.02f, 522.6f, 404, 336);
    GameData.IsTutorialWaiting = true;
  }
  //
  private void ShowTutorialMessage6()
  {
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    messengers.Add(GameData.Support);
    string message = "今日はまだ水曜ですが、こうやって別の日の練習も一週間分決められます。\n";
    message += "一度一週間分のスケジュールを決めれば、その後はスムーズに進められますね！";
    messages.Add(message);

    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    // Closing this message moves the hand from 4 to 5 and immediately chains into
    // ShowTutorialMessage6Ext. The two message chains therefore play back to back.
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () =>
      {
        this.handObjects[4].SetActive(false);
        this.handObjects[5].SetActive(true);
        this.ShowTutorialMessage6Ext();
      };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);


    PanePlayerDialogs.Instance.ClearDialogView();

    // The focus overlay is hidden because this step explains the whole week view rather than one
    // control.
    this.transform.Find("PaneFocus").gameObject.SetActive(false);
    GameData.IsTutorialWaiting = true;
  }
  //
  private void ShowTutorialMessage6Ext()
  {
    List<string> messages = new List<string>();
    List<string> messangerNames = new List<string>();
    // This step passes plain speaker names through MessangerName instead of Person objects. A null
    // Support gives an empty name rather than an exception.
    messangerNames.Add(GameData.Support == null ? "" : GameData.Support.NameFull);
    string message = "ただ、ここで注意しなければいけないのは、『コスト』です。\n練習場所によってはコストがかかるので週間コストが上限を超えないようにしてください。\n";
    messages.Add(message);
    //
    messangerNames.Add(GameData.Support == null ? "" : GameData.Support.NameFull);
    message = "（小声）他の部との兼ね合いもあるので、施設を好きに使うわけにはいかないのです…でも、部が結果を出せば学校の財政が良くなり支援も得られて、コスト上限も上がっていきますよ！";
    messages.Add(message);
    //
    messangerNames.Add(GameData.Support == null ? "" : GameData.Support.NameFull);
    message = "さて、この日の練習を設定するかどうかはお任せしますが、気が済んだら今度はチームのスターティングメンバーを決めましょう。スタメンを決めるには『編成』ボタンを押してください。";
    messages.Add(message);

    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessangerName = messangerNames.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    // Closing the last message moves the pointer from hand 5 to hand 6.
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () =>
      {
        this.handObjects[5].SetActive(false);
        this.handObjects[6].SetActive(true);
      };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);


    PanePlayerDialogs.Instance.ClearDialogView();

    this.transform.Find("PaneFocus").gameObject.SetActive(false);
    GameData.IsTutorialWaiting = true;
  }
  //
  private void FocusArrangeButton()
  {
    PanePlayerDialogs.Instance.ClearDialogView();
    // Only moves the highlight; it does not change the tutorial phase or the wait flag.
    this.focusScript.SetFocus(-592 - 0, -326 - 0, 507, 426.96f);
  }
  //
  private void ShowTutorialMessage8()
  {
    List<string> messages = new List<string>();
    List<string> messangerNames = new List<string>();
    messangerNames.Add(GameData.Support == null ? "" : GameData.Support.NameFull);
    string message = "以上で一旦説明は終わりです。\n改めて、生徒たちをよろしくお願いします。";
    messages.Add(message);
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessangerName = messangerNames.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => { this.NoFunction(); };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
    // Unlike the other steps, the wait flag is cleared and the phase set to 99 right away. The
    // tutorial ends without waiting for the message to close.
    GameData.IsTutorialWaiting = false;
    GameData.TutorialPhase = 99; // チュートリアル終わり
  }
  //
  private void ShowTutorialMessage1Answer(bool isYes)
  {
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    // はいを選んだ場合
    if (isYes == true)
    {
      messengers.Add(GameData.Support);
      // The place name follows which training-place panel is active. Panels 0 and 1 are checked
      // before panel 2, and the first default is kept when none is active.
      string basho = "校庭";
      if (this.paneTrainPlaceRTfs[0].gameObject.activeInHierarchy == true || this.paneTrainPlaceRTfs[1].gameObject.activeInHierarchy == true)
        basho = "グラウンド";
      else if (this.paneTrainPlaceRTfs[2].gameObject.activeInHierarchy == true)
        basho = "屋内練習場";
      string message = "まず、" + basho + "の練習内容を変えてみましょう。（「次」を押してこのメッセージを閉じてから）\n";
      message += "練習場所によってできる練習は異なります。\n";
      messages.Add(message);
      messengers.Add(GameData.Support);
      messages.Add("最初の内は簡単な練習がいいですね。\nその内、上級生は難しい練習、新入生は簡単な練習と分けていくのもいいでしょう。");
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => { this.NoFunction(); };
      GameData.IsTutorialWaiting = true;
      // Hand 0 is placed at (-370 - 84, 100) = (-454, 100) before being shown.
      this.handObjects[0].transform.localPosition = new Vector2(-370 - 84, 100);
      this.handObjects[0].SetActive(true);
      // The negative height passed here differs from the values used in later steps.
      this.focusScript.SetFocus(-796 - 0, -418 - 0, 255, -500);
    }
    else
    {
      // The decline branch plays a short two-line exchange between the manager and the support
      // character. It then ends the tutorial at phase 99.
      messengers.Add(GameData.GetManager());
      string message = "いや大丈夫。もう慣れた事だ。";
      messages.Add(message);
      messengers.Add(GameData.Support);
      messages.Add("解りました。ではお任せします。");
      // ImageTypes lines up with the two messages: the manager picture first, then the support
      // picture.
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ImageTypes = new PaneEventMessageScript.ImageType[] { PaneEventMessageScript.ImageType.Manager, PaneEventMessageScript.ImageType.Support };
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
      this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () => { this.NoFunction(); };
      GameData.IsTutorialWaiting = false;
      GameData.TutorialPhase = 99; // チュートリアル終わり
    }
    // Both branches share this call. Each branch only fills the pane's fields beforehand.
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
  }

  // キャプテン無いと言われたので

  public void ShowNoCaptainMessage()
  {
    List<string> messages = new List<string>();
    List<Person> messengers = new List<Person>();
    messengers.Add(GameData.Support);
    // Two speaker entries are added, one for each of the two messages.
    messengers.Add(GameData.Support);
    string message = "練習前にキャプテンと副キャプテンを指名してください。上級生をタッチして野手情報ダイアログを開けば指名できます。";
    messages.Add(message);
    messages.Add("人間性と技術を兼ね備えているのが理想ですが…あと、監督と性格や得意スキルが被っていない方がいいでしょう。");
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengers.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messages.ToArray();
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = () =>
      {
        // After the explanation closes, a fielder dialog opens as an example of where captains are
        // chosen.
        this.ShowSampleFielderDialog();
      };
    this.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);
  }

  private void ShowSampleFielderDialog()
  {
    PanePlayerDialogs.Instance.ClearDialogView();
    // Needs at least one player: indexing the first entry of an empty collection throws.
    PanePlayerDialogs.Instance.ShowDialog(GameData.GetMyPlayers()[0], true, PanePlayerDialogMode.FIELDER, null, true);
  }

  // 試合をスケジュールに入れる
  private bool SetTournamentSchedule()
  {
    // The lottery type for the current turn decides which tournament is built. The local bracket
    // is told whether the school's Popular value is at least 8.
    int tournamentType = GameData.GetLotteryTournamentType(GameData.NowTurn);
    switch (tournamentType)
    {
      case 1:
        TournamentManager.CreateTournamentLocal(GameData.GetMySchool().StateId, (GameData.GetMySchool().Popular >= 8));
        break;
      case 2:
        // Types 2 and 4 build the same kind of final, with 6 and 5 passed as the numeric argument.
        TournamentManager.CreateTournamentFinal(GameData.GetMySchool().StateId, 6);
        break;
      case 3:
        TournamentManager.CreateTournamentLocalFinal(GameData.GetMySchool().StateId);
        break;
      case 4:
        TournamentManager.CreateTournamentFinal(GameData.GetMySchool().StateId, 5);
        break;
      default: break;
    }
    // Any positive type copies the tournament into the game schedule and reports true. Zero or
    // below leaves the schedule alone and returns false.
    if (tournamentType > 0)
    {
      TournamentManager.TournamentToSchedule(GameData.GameScheduleList, true, 1);
      return true;
    }
    return false;
  }

  // 予定が無いなら他校の試合を進める
  private void CheckRemainTournamentSchedule()
  {
    // Other schools' games are played only while a tournament exists and has not ended.
    if (TournamentManager.IsExistTournament() == false) return;
    if (TournamentManager.IsTournamentEnd == true) return;
    // Other schools' games are also skipped while the user's school has a game this week, next
    // week, or the week after (NowTurn + 7).
    if (GameData.ExistGameScheduleWeek(GameData.NowTurn) == true ||
      GameData.ExistGameScheduleNextWeek(GameData.NowTurn) == true ||
      GameData.ExistGameScheduleNextWeek(GameData.NowTurn + 7) == true
      ) return;
    TournamentManager.DoOtherGames();
  }

  private void ClearTournamentSchedule()
  {
    // Each line is one whole condition, because && binds tighter than ||. The table is cleared on
    // the last day of the listed month-ends. July and October apply only when the school is not
    // entered in the following final. November uses week 2, not MAX_WEEK.
    if (GameData.GetMySchool().IsEntryFinal == false && GameData.NowMonth == 7 && GameData.NowWeek == GameData.MAX_WEEK && GameData.NowDayInWeek == 6 ||
        GameData.NowMonth == 8 && GameData.NowWeek == GameData.MAX_WEEK && GameData.NowDayInWeek == 6 ||
        GameData.GetMySchool().IsEntryLocalFinal == false && GameData.NowMonth == 10 && GameData.NowWeek == GameData.MAX_WEEK && GameData.NowDayInWeek == 6 ||
        GameData.NowMonth == 11 && GameData.NowWeek == 2 && GameData.NowDayInWeek == 6 ||
        GameData.NowMonth == 3 && GameData.NowWeek == GameData.MAX_WEEK && GameData.NowDayInWeek == 6
        )
    {
      // After the table is cleared, the header button is refreshed so it shows Match instead of
      // Tournament.
      TournamentManager.TournamentTable.Clear();
      this.RefreshTournamentButton();
    }
    // The final-entry flag is reset at the end of August and March. A school that kept its July
    // table because it was entered therefore has that table cleared at the end of August.
    if (GameData.NowMonth == 8 && GameData.NowWeek == GameData.MAX_WEEK && GameData.NowDayInWeek == 6 ||
        GameData.NowMonth == 3 && GameData.NowWeek == GameData.MAX_WEEK && GameData.NowDayInWeek == 6)
      GameData.GetMySchool().IsEntryFinal = false;
    // The local-final entry flag is reset at the end of November.
    if (GameData.NowMonth == 11 && GameData.NowWeek == GameData.MAX_WEEK && GameData.NowDayInWeek == 6)
      GameData.GetMySchool().IsEntryLocalFinal = false;
  }

  private void RefreshTournamentButton()
  {
    // Exactly one of the two header buttons is shown: Match when no tournament exists, Tournament
    // otherwise.
    if (TournamentManager.IsExistTournament() == false)
    {
      this.transform.Find("Top/Tournament").gameObject.SetActive(false);
      this.transform.Find("Top/Match").gameObject.SetActive(true);
    }
    else
    {
      this.transform.Find("Top/Tournament").gameObject.SetActive(true);
      this.transform.Find("Top/Match").gameObject.SetActive(false);
    }
  }

  #region 変数宣言部
  // 共有コードのハッシュキー
  const string SHARE_KEY = "SHARE_KEY_PLACEHOLDER";

  // もろもろ
  [SerializeField] private Training.ViewDate viewDate;
  /// <summary>
  /// Supplies the Advance Date, Up and Down handlers used by the arrow keys. SetRange is called
  /// from Start and tutorial step 4.
  /// </summary>
  [SerializeField] private Training.AdvanceDates advanceDates;
  [SerializeField] private Training.ViewCosts viewCosts;
  [SerializeField] private Training.TrainingPlaceScroller trainingPlaceRect;
  [SerializeField] private Training.TrainingPlaceArrow trainingPlaceScrollerLeft;
  [SerializeField] private Training.TrainingPlaceArrow trainingPlaceScrollerRight;

  /// <summary>
  /// Enabled in Start. Each must have a ContentSizeFitter on the same object.
  /// </summary>
  [SerializeField] private VerticalLayoutGroup[] verticalLayouts;
  /// <summary>
  /// Its right rect and SetFocus position the tutorial highlight.
  /// </summary>
  [SerializeField] private PaneFocusScript focusScript;
  /// <summary>
  /// Tutorial pointers are used in order, index 0 through 6. Each step hides the previous hand and
  /// shows the next.
  /// </summary>
  [SerializeField] private GameObject[] handObjects;
  [SerializeField] private Training.NowEventText nowEventText;
  [SerializeField] private Image btnHeartMatch;
  [SerializeField] private Image btnMotivation;
  [SerializeField] private Sprite[] btnHeartSprite;
  [SerializeField] private Sprite[] btnMotivationSprite;
  [SerializeField] private GameObject tooltip;
  /// <summary>
  /// May be left unassigned; RefreshSound checks for null.
  /// </summary>
  [SerializeField] private AudioSource audioSe; // 効果音

  /// <summary>
  /// Holds item data for this scene.
  /// </summary>
  private Item[] newItems;

  private List<int> selectableWinterTrainings;

  private Player injuryPlayer;
  private List<Player> recoverPlayerList;
  private List<Person> eventPersonList; // 関係者発表の際は、情報が多いので退避配列を使う

  /// <summary>
  /// Run once at the end of Start if it has been assigned.
  /// </summary>
  private UnityEngine.Events.UnityAction eventMessageListener;

  private bool isIgnoreCheck;
  private bool isIgnoreTrialEndCheck;

  /// <summary>
  /// Exposes the operateDay field with no checks in either direction.
  /// </summary>
  public int OperateDay
  {
    get { return this.operateDay; }
    set { this.operateDay = value; }
  }

  // 現在のTrainingSceneを保管
  public static TrainingSceneScript Instance { get { return instance; } }


  #region new

  /// <summary>
  /// ShowTutorialMessage1Answer reads indexes 0 to 2 of this array to name the practice place, so
  /// it needs at least three entries.
  /// </summary>
  public RectTransform[] PaneTrainPlaceRTfs
  {
    get { return this.paneTrainPlaceRTfs; }
    set
    {
      this.paneTrainPlaceRTfs = value;
    }
  }

  #endregion

  #endregion
}
