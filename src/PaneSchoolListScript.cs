/*
 * Runs a draggable window that lists schools as rows built from the RawSchool prefab under
 * ScrollView/Viewport/Content. The rival-list overload of ShowSchoolList rebuilds its rows at most
 * once per game turn. The request overload draws a random set of schools from a region, fixes each
 * school's ground offer, and stores the set in GameData.RequestedSchools, so later calls reuse it
 * while that list is non-empty. CheckGameEnable then routes to a rejection or a yes/no question on
 * the sibling PaneEventMessage, and a yes adds a GameSchedule and counts the game. SelectedSchool
 * must hold the chosen school before the yes answer, since OnRequestYes reads that field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PaneSchoolListScript : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    [SerializeField] AudioSource audioSe = null;
    [SerializeField] Text subText = null;
    [SerializeField] ScrollRect scroll = null;

    /// <summary>
    /// Backing field read by OnRequestYes; it is filled only through SelectedSchool, not by
    /// CheckGameEnable, whose parameter shares the name.
    /// </summary>
    private School selectedSchool = null;
    public School SelectedSchool
    {
        get { return selectedSchool; }
        set { selectedSchool = value; }
    }

    /// <summary>
    /// Turn whose rival list is on screen; it starts at -1, so no real turn matches it until the
    /// first build.
    /// </summary>
    private int lastDspTurn = -1;

    /// <summary>
    /// Pane position and pointer-to-pane offset captured when a drag starts, used by OnDrag.
    /// </summary>
    Vector2 dragStartTransformPos = Vector2.zero;
    Vector2 dragStartPointerPosCenterDiff = Vector2.zero;

    /// <summary>
    /// 音の設定をする
    /// </summary>
    public void SetSoundConfig()
    {
        // Muted when either the master switch or the sound switch is off; the volume is still
        // written either way.
        if (ConfigData.Instance.MasterOn == false || ConfigData.Instance.SoundOn == false)
        {
            audioSe.mute = true;
        }
        else
        {
            audioSe.mute = false;
        }

        // Scales the 0–100 setting by 1.28, e.g. 50 gives 0.64 and 100 gives 1.28.
        audioSe.volume = ((float)ConfigData.Instance.SoundVolume / 100) * 1.28f;
    }

    /// <summary>
    /// 今の学校リストを全部クリア
    /// </summary>
    public void ClearSchoolList()
    {
        Transform SchoolContents = transform.Find("ScrollView").Find("Viewport").Find("Content");

        // Destroy is deferred to the end of the frame, so childCount stays fixed and GetChild(i)
        // still reaches every row during the loop.
        for (int i = 0, n = SchoolContents.childCount; i < n; i++)
        {
            GameObject.Destroy(SchoolContents.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 渡された学校リストを表示する
    /// </summary>
    /// <param name="listSchools">表示する学校リスト</param>
    public void ShowSchoolList(List<School> listSchools)
    {
        Transform SchoolContents = transform.Find("ScrollView").Find("Viewport").Find("Content");


        // 既に何か子オブジェクトを持っている場合は、同じターンなら何もしない・違うターンなら作り直す
        if (SchoolContents.childCount > 0)
        {
            // Same turn and rows already present: the existing list is kept as is, even if
            // listSchools differs.
            if (lastDspTurn == GameData.NowTurn) return;

            for (int i = 0, n = SchoolContents.childCount; i < n; i++)
            {
                GameObject.Destroy(SchoolContents.GetChild(i).gameObject);
            }
        }

        // Records the turn so that a repeat call within this turn returns early.
        lastDspTurn = GameData.NowTurn;

        foreach (School school in listSchools)
        {
            GameObject RawSchool = (GameObject)Instantiate(Resources.Load("RawSchool"), SchoolContents);
            RawSchoolScript RawSchoolScript = RawSchool.GetComponent<RawSchoolScript>();
            RawSchoolScript.School = school;
            // Rows in this list use the SelectRival touch mode, unlike the SelectList mode of the
            // request list.
            RawSchoolScript.Mode = RawSchoolScript.TouchMode.SelectRival;

            Text nameText = RawSchool.transform.Find("Text").GetComponent<Text>();
            nameText.text = school.Name;
            // Called after the name is set so the row can fit the text it now holds.
            RawSchoolScript.ResizeText();
        }
    }

    /// <summary>
    /// リクエスト用の学校リストを表示する
    /// </summary>
    /// <param name="stateId">対象の地域</param>
    /// <param name="isRequestGame">練習試合の申込用か</param>
    public void ShowSchoolList(int stateId, bool isRequestGame)
    {
        // Clears any highlighted row and scrolls back to the top before the list is shown again.
        DeselectAll();
        scroll.verticalNormalizedPosition = 1f;
            
        var dao = new SchoolDao();
        Transform SchoolContents = transform.Find("ScrollView").Find("Viewport").Find("Content");

        // A non-empty RequestedSchools means a draw was already made; with rows present nothing
        // changes, and with no rows the cached schools are rebuilt below without a new draw.
        if (GameData.RequestedSchools.Count > 0)
        {
            // 既に子オブジェクトを持っている場合は表示済みと考え何もしない
            if (SchoolContents.childCount > 0) return;
        }
        else
        {
            var schools = dao.LoadSchools(stateId);
            // Integer division: 25 schools give 5, so a school survives the next check only when
            // Range(0, 5) returns 0, a 1-in-5 chance; fewer than 10 schools give 0 or 1, where the
            // range yields only 0 and nothing is skipped.
            var rateOfVisiting = schools.Count / 5;
            foreach(var school in schools)
            {
                // In request mode the player's own school never appears as an opponent.
                if (isRequestGame && school.Id == GameData.GetMySchool().Id)
                {
                    continue;
                }

                if (isRequestGame && UnityEngine.Random.Range(0, rateOfVisiting) > 0)
                {
                    continue;
                }

                // Range(0, 3) returns 0, 1 or 2, so only a 2 passes: a school with Popular 7 or
                // more declines to lend its ground one time in three, and every other school
                // offers it.
                if (Random.Range(0, 3) > 1 && school.Popular >= 7)
                {
                    school.IsProduceGround = false;
                    school.ProduceGroundStatus = -1;
                }
                else
                {
                    school.IsProduceGround = true;
                    school.ProduceGroundStatus = 1;
                }
                // Only schools that pass the filters are cached; the cache is what the rows below
                // are built from.
                GameData.RequestedSchools.Add(school);
            }
        }

        // Removes rows left from an earlier draw before building rows for the cached list.
        int childCount = SchoolContents.childCount;
        for (int i = 0; i < childCount; i++)
        {
            GameObject.Destroy(SchoolContents.GetChild(i).gameObject);
        }

        foreach (School school in GameData.RequestedSchools)
        {
            GameObject obj = (GameObject)Instantiate(Resources.Load("RawSchool"), SchoolContents);
            RawSchoolScript RawSchoolScript = obj.GetComponent<RawSchoolScript>();
            RawSchoolScript.School = school;
            // SelectList mode marks these rows as candidates for a practice-game request.
            RawSchoolScript.Mode = RawSchoolScript.TouchMode.SelectList;
            Text nameText = RawSchoolScript.transform.Find("Text").GetComponent<Text>();
            nameText.text = school.Name;
            RawSchoolScript.ResizeText();

        }
    }

    /// <summary>
    /// Xボタンを押した場合発火
    /// </summary>
    public void OnBtnClose()
    {
        gameObject.SetActive(false);
    }

    public void CheckGameEnable(School selectedSchool)
    {
        // Checks run in order and the first match wins: a popularity gap of more than 3 rejects,
        // e.g. own school 4 rejects 8 but not 7.
        if (selectedSchool.Popular > GameData.GetMySchool().Popular + 3)
        {
            ShowRejectMessage("「" + GameData.GetMySchool().Name + "さんとはレベル差がありすぎるでしょう」だそうです。\n残念ですが…");
            return;
        }

        // A school lending its ground is always offered, even when the player's school has no
        // ground, at the visitor-ground cost.
        if (selectedSchool.IsProduceGround == true)
        {
            ShowRequestableMessage(selectedSchool.Name + "さんはグラウンドを提供してくれるそうです。（コスト：" + TrainingSceneScript.COST_GAME_VISITORGROUND + "）");
            return;
        }

        // Otherwise the game needs the player's own ground; without one it is refused.
        if (GameData.GetMySchool().hasGround() == false)
        {
            ShowRejectMessage(selectedSchool.Name + "さんのグラウンドが空いておらず、我が校にはグラウンドがありません。\n残念ですが諦めるしかありませんね。");
            return;
        }

        ShowRequestableMessage(selectedSchool.Name + "さんは我が校のグラウンドを使いたいそうです。（コスト：" + TrainingSceneScript.COST_GAME_MYGROUND + "）");
    }

    // 練習試合のリクエストを申し込む前のサポートさんメッセージウィンドウ
    private void RequestListener(bool isYes)
    {
        // Yes schedules the game; No hides the message pane, closes the school info pane
        // (re-enabling its close button) and clears the player dialogs.
        if (isYes)
        {
            OnRequestYes();
        }
        else
        {
            transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().gameObject.SetActive(false);
            CloseSchoolInfo();
            CloseDialogs();
        }
    }

    private void CloseSchoolInfo()
    {
        // Re-enables the close button that ShowRequestableMessage turned off on the same pane.
        PaneSchoolScript PaneSchoolScript = transform.parent.Find("PaneSchool").GetComponent<PaneSchoolScript>();
        PaneSchoolScript.gameObject.SetActive(false);
        PaneSchoolScript.SetActiveCloseButton(true);
    }

    // 拒否
    private void ShowRejectMessage(string message)
    {
        // Shows one Support message with a bad face; its end event is the empty NoFunction, so
        // finishing the message leaves the panes open.
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetSupportManager(GameData.Support, true);

        var messageList = new List<string>();
        var messengerList = new List<Person>();
        messengerList.Add(GameData.Support);
        messageList.Add(message);

        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengerList.ToArray();
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messageList.ToArray();
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = NoFunction;

        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetFaceType(PaneEventMessageScript.FaceType.Bad, 0);
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(false);
    }

    // リクエストできるなら申し込むか聞きにいく
    private void ShowRequestableMessage(string message)
    {
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().SetSupportManager(GameData.Support, true);

        var messageList = new List<string>();
        var messengerList = new List<Person>();
        messengerList.Add(GameData.Support);
        messageList.Add(message);

        // The game-growth advice is appended once: the flag is set here, so later requests show
        // only the question.
        if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.GrowInGame])
        {
            //アドバイス
            ConfigData.AdviceFlags[ConfigData.AdviceKey.GrowInGame] = true;

            messengerList.Add(GameData.Support);
            messageList.Add("練習試合をやると生徒たちの能力が伸びますが、弱い相手に大勝しても、大敗しても余り伸びません。能力や調子や生徒のやる気は競ったゲームをするほど伸びるようになっています。");

            messengerList.Add(GameData.Support);
            messageList.Add("点差が僅差なら負けても僅差勝ちと同レベルの成長があります。");

            messengerList.Add(GameData.Support);
            messageList.Add("また、打者の能力は高いレベルの投手を打った場合に伸び、守備力は３点差以内の接戦で伸びるようになっています。 いい試合ができる相手を選びましょう。");

            messengerList.Add(GameData.Support);
            messageList.Add("なお、一年にできる練習試合は１０試合までです。");
        }

        string limit = "";
        // The remaining count appears only after more than 5 games this year, e.g. 6 played shows
        // MAX_TEST_GAME − 6.
        if (GameData.GetMySchool().CountYearTrainGame > 5)
        {
            int rest = GameData.MAX_TEST_GAME - GameData.GetMySchool().CountYearTrainGame;
            limit = "\n（今季残り" + rest + "試合）";
        }
        PaneEventMessageScript paneEventMessageScript = transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        paneEventMessageScript.MessageIndex = 0;
        paneEventMessageScript.Messengers = messengerList.ToArray();
        paneEventMessageScript.Messages = messageList.ToArray();
        paneEventMessageScript.MessageBackEvent = null;
        paneEventMessageScript.MessageEndEvent = null;

        // The two UnityActions route the Yes and No buttons to RequestListener.
        paneEventMessageScript.ShowMessageQuestion("試合申込", "練習試合を申し込みますか？" + limit, "YesNo",
            new UnityAction(() =>
            {
                this.RequestListener(true);
            }),
            new UnityAction(() =>
            {
                this.RequestListener(false);
            }));
        paneEventMessageScript.SetRayBlock(false);

        // The school info close button stays disabled while the question is open, until
        // RequestListener or CloseAllDialogs closes that pane.
        transform.parent.Find("PaneSchool").GetComponent<PaneSchoolScript>().SetActiveCloseButton(false);
    }

    // リクエストOKだった時
    private void OnRequestYes()
    {
        // 1週間後に練習試合の予定アリ
        var schedule = new GameSchedule();
        // Uses the field set through SelectedSchool, not the school passed to CheckGameEnable.
        schedule.OtherTeamId = this.selectedSchool.Id;
        // Rounds to the last turn of the next seven-turn block: turns 14 through 20 all give 27,
        // e.g. 16 + 13 − 2 = 27.
        schedule.Turn = GameData.NowTurn + 13 - GameData.NowTurn % 7;
        // A school that lends its ground makes this an away game.
        schedule.IsVisitorGround = selectedSchool.IsProduceGround;
        GameData.GameScheduleList.Add(schedule);

        var messageList = new List<string>();
        var messengerList = new List<Person>();
        messengerList.Add(GameData.Support);
        messageList.Add("来週末、" + selectedSchool.Name + "さんとの練習試合が決定しました。");

        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageIndex = 0;
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messengers = messengerList.ToArray();
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().Messages = messageList.ToArray();

        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageBackEvent = null;
        // When the confirmation ends, every dialog, the school info and this list are closed
        // together.
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().MessageEndEvent = CloseAllDialogs;
        transform.parent.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>().ShowMessage(true);

        ConfigData.PutAdviceFlag(ConfigData.AdviceKey.TrainingGame, true);

        // Counted only after a confirmed request, which is the count the remaining-games text
        // reads.
        GameData.GetMySchool().CountYearTrainGame++;
    }

    /// <summary>
    /// Closes player dialogs, the school info pane and this window, in that order.
    /// </summary>
    private void CloseAllDialogs()
    {
        CloseDialogs();
        CloseSchoolInfo();
        this.OnBtnClose();
    }

    private void CloseDialogs()
    {
        // Empties the shared dialog view and clears its current school.
        var panePlayerDialogs = PanePlayerDialogs.Instance;
        panePlayerDialogs.ClearDialogView();
        panePlayerDialogs.SetCurrentSchool(null);
    }

    /// <summary>
    /// Empty end event for messages that need no follow-up.
    /// </summary>
    private void NoFunction() { }

    /// <summary>
    /// サブテキストを設定する
    /// </summary>
    /// <param name="str"></param>
    public void SetSubText(string str)
    {
        subText.text = str;
    }

    #region ドラッグ機能
    /// <summary>
    /// ドラッグ開始の際に発火
    /// </summary>
    /// <param name="eventData">ポインターの情報</param>
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        dragStartTransformPos = transform.position;
        // Offset from the pointer to the pane, kept so the pane does not jump to the pointer on
        // the first drag event.
        dragStartPointerPosCenterDiff = (Vector2)transform.position - eventData.position;
    }

    /// <summary>
    /// ドラッグ中に発火
    /// </summary>
    /// <param name="eventData">ポインターの情報</param>
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        // The start position cancels out, leaving pointer position plus the saved offset, so the
        // grabbed point stays under the pointer.
        transform.position = dragStartTransformPos + eventData.position - dragStartTransformPos + dragStartPointerPosCenterDiff;
    }
    #endregion

    private void DeselectAll()
    {
        var schoolContent = transform.Find("ScrollView").Find("Viewport").Find("Content");
        // Only the first row is needed; its DeselectAll is called with null, and an empty list
        // does nothing.
        var firstRow = schoolContent.GetComponentInChildren<RawSchoolScript>();
        if (firstRow != null)
        {
            firstRow.DeselectAll(null);
        }
    }
}
