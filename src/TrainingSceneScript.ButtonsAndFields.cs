/*
 * Fields, constants and button handlers for the training scene. Per-day data is held in
 * GameData.TrainingPlans and GameData.TrainingLeaders, indexed by day and then by place, and in
 * each player's TrainingDic, keyed by day. CopyTraining fills the edited day from the day before
 * it and then reruns the day-change handling. The arrange and tournament buttons request their
 * scene load through RunningAsyncTasks, passing SetTrainingDatasFromTmp as the callback. The icon
 * toggles flip ConfigData display flags, redraw the player icons and may show advice.
 */
using System.Collections.Generic;
using Training;
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingSceneScript : MonoBehaviour
{
    /// <summary>
    /// Places are looped from 1 to MAX_PLACES inclusive, while the serialized place panels use
    /// array indexes 0 to MAX_PLACES-1.
    /// </summary>
    public static int MAX_PLACES = 6;
    /// <summary>
    /// Days run from 1 to DATE_NUM, and day 1 wraps back to DATE_NUM when the previous day is
    /// needed.
    /// </summary>
    private static int DATE_NUM = 7;
    public static int COST_GAME_MYGROUND = 10;    // 練習試合先の練習を行うコスト
    public static int COST_GAME_VISITORGROUND = 6;    // 練習試合先の練習を行うコスト

    private string _shareKey = "";
    private int operateDay = 1;  // 編集している中心の曜日
    private Dictionary<int, TrainingStrategy> tmpTrainingPlans = new Dictionary<int, TrainingStrategy>(); // 一時保存用
    private Dictionary<int, Person> tmpTrainingLeaders = new Dictionary<int, Person>(); // 一時保存用
    private Dictionary<int, Dictionary<int, List<Player>>> trainingPlayers = new Dictionary<int, Dictionary<int, List<Player>>>();

    // 生データ
    [SerializeField]
    private RectTransform[] paneTrainPlaceRTfs = new RectTransform[MAX_PLACES];
    [SerializeField]
    private Image[] dateButtonImages = new Image[DATE_NUM];
    [SerializeField]
    private Text[] dateButtonTexts = new Text[DATE_NUM];
    [SerializeField]
    private Image[] dateCursorImages = new Image[DATE_NUM];

    private List<GameObject> rawPlayers = new List<GameObject>();
    private readonly Color DAY_BUTTON_SELECT_COLOR = new Color(1.0f, 0.7176470588235294f, 0.1450980392156863f);  // オレンジ色
    private readonly Color DAY_BUTTON_ACTIVE_COLOR = new Color(0.7411764705882353f, 0.5882352941176471f, 0.3843137254901961f);  // きれいなオレンジ色
    private readonly Color DAY_BUTTON_DEACTIVE_COLOR = new Color(0.44313725490196076f, 0.3176470588235294f, 0.14901960784313725f);  // 茶色
    private readonly Color DAY_TEXT_ACTIVE_COLOR = new Color(0.09803921568627451f, 0.11372549019607843f, 0.050980392156862744f);
    private readonly Color DAY_TEXT_DEACTIVE_COLOR = new Color(0.7411764705882353f, 0.5882352941176471f, 0.3843137254901961f);  // きれいなオレンジ色

    private string nowBgmTitle = "bgm_ブランチ・タイム";

    private static TrainingSceneScript instance = null;

    private void CopyTraining(){
        int operateDayBefore = operateDay - 1;
        // E.g. editing day 1 gives 0, which wraps to 7, so day 1 copies from day 7.
        if (operateDayBefore <= 0)operateDayBefore = DATE_NUM;

        for (int i = 1; i <= TrainingSceneScript.MAX_PLACES; i++){
            // Overwrites the edited day's entry for each place with the previous day's plan and
            // leader.
            GameData.TrainingPlans[operateDay][i] = GameData.TrainingPlans[operateDayBefore][i];
            GameData.TrainingLeaders[operateDay][i] = GameData.TrainingLeaders[operateDayBefore][i];
        }

        // A player with no entry on the previous day also loses any entry on the edited day, so
        // every player's assignment ends up matching the previous day.
        foreach (Player player in GameData.GetMyPlayers()){
            if (player.TrainingDic.ContainsKey(operateDayBefore)){
                if (player.TrainingDic.ContainsKey(operateDay)){
                    player.TrainingDic[operateDay] = player.TrainingDic[operateDayBefore];
                }else{
                    player.TrainingDic.Add(operateDay, player.TrainingDic[operateDayBefore]);
                }

            }else{
                player.TrainingDic.Remove(operateDay);
            }
        }

        // 現在の曜日変更と同じ処理
        StartDayChange();
    }

    public void BtnArrangeClick()
    {
        // SetTrainingDatasFromTmp is handed to the loader as the callback for this load request.
        RunningAsyncTasks.Instance.CheckAwaitLoadScene("ArrangeScene", () => SetTrainingDatasFromTmp());
    }

    public void BtnTournamentClick()
    {
        GameData.IsStartingTournamentGame = false;

        RunningAsyncTasks.Instance.CheckAwaitLoadScene("TournamentScene",() => SetTrainingDatasFromTmp());
    }

    public void OnBtnHeartMatch(){
        ConfigData.IsShowHeartMatch = !ConfigData.IsShowHeartMatch;
        RefreshRawPlayerIcon();

        // Advice is shown only when the flag has just been turned on, advice is enabled and this
        // icon's advice flag is not set yet.
        if (ConfigData.IsShowHeartMatch && ConfigData.Instance.AdviceOn && !ConfigData.GetAdviceFlag(ConfigData.AdviceKey.IconHeart))
            // 調整状態メッセージ表示アイコン説明（初回のみ）
            ShowHeartIconAdvice();
    }

    public void OnBtnMotivation(){
        ConfigData.IsShowMotivation = !ConfigData.IsShowMotivation;
        RefreshRawPlayerIcon();

        if (ConfigData.IsShowMotivation && ConfigData.Instance.AdviceOn && !ConfigData.GetAdviceFlag(ConfigData.AdviceKey.IconMotivation))
            // 調整状態メッセージ表示アイコン説明（初回のみ）
            ShowMotivationIconAdvice();

    }

    public void ShowToolTip(string text, Vector2 position)
    {
        // Tooltips require advice to be enabled and, in addition, are suppressed once the turn
        // passes 27.
        if (!ConfigData.Instance.AdviceOn)
            return;

        if (GameData.NowTurn > 27)
            return;

        tooltip.transform.localPosition = position;
        // Expects the tooltip to have a child named "Text" carrying a Text component.
        tooltip.transform.Find("Text").GetComponent<Text>().text = text;
        tooltip.SetActive(true);
    }

    public void HideToolTip()
    {
        tooltip.SetActive(false);
    }

    public void DeselectRawPlayers(){
        // FindObjectsOfType returns only active markers, so inactive ones keep their selection
        // state.
        List<DraggableRawPlayerTr> playerList = new List<DraggableRawPlayerTr>(FindObjectsOfType<DraggableRawPlayerTr>());
        foreach(DraggableRawPlayerTr player in playerList)
            player.SetSelected(false, true);
    }

    public void UpdateRawPlayers(){
        // Recolors each player marker in the scene to match its player's current TrainingPosition.
        List<DraggableRawPlayerTr> playerList = new List<DraggableRawPlayerTr>(FindObjectsOfType<DraggableRawPlayerTr>());
        foreach(DraggableRawPlayerTr rawPlayer in playerList){
            Player player = rawPlayer?.Player;
            rawPlayer.SetPositionColor(player.TrainingPosition);
        }
    }
}
