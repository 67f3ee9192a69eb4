/*
 * Shows a draggable window describing one training plan: its level, energy and motivation cost,
 * explanation, and the leader running it. ShowTrainingInfo fills the texts and the level sprite,
 * then ShowLeader fills the leader plate and the rank or text of the skill the plan relies on,
 * storing the leader as _manager and _position for OnLeaderClicked. After that, at most one
 * first-time advice sequence is sent to the sibling PaneEventMessage, and its flag is set so it
 * appears once. The single instance is looked up lazily under TrainingSceneScript and cached in a
 * static field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using WindowSort;

[RequireComponent(typeof(WindowElement))]
public class PaneTrainingInfoScript : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    /// <summary>
    /// Cached result of the first Instance lookup.
    /// </summary>
    private static PaneTrainingInfoScript instance = null;

    [SerializeField] AudioSource audioSe = null;
    [SerializeField] FixedRawPlate rawPlate = null;
    [SerializeField] Image levelImage = null;

    /// <summary>
    /// Ordered S, A, B, C, D, E, F; the eighth slot is the fallback used by GetSpriteForRank.
    /// </summary>
    [SerializeField]
    Sprite[] rankSprites = new Sprite[8];
    [SerializeField]
    Sprite[] humanNatureSprites = new Sprite[10];
    /// <summary>
    /// One sprite per training level 1–3.
    /// </summary>
    [SerializeField]
    Sprite[] levelSprites = new Sprite[3];

    /// <summary>
    /// Position shown on the plate and passed to the manager pane: 0 for a manager leader, the
    /// player's TrainingPosition otherwise.
    /// </summary>
    private int _position;
    /// <summary>
    /// Leader shown on the plate; null when the plan has no leader.
    /// </summary>
    private Manager _manager;

    public static PaneTrainingInfoScript Instance
    {
        get
        {
            if (instance == null)
            {
                // Searched once as a child of the training scene, then reused.
                instance = TrainingSceneScript.Instance.transform.Find("PaneTrainingInfo").GetComponent<PaneTrainingInfoScript>();
            }
            return instance;
        }
    }

    Vector2 dragStartTransformPos = Vector2.zero;
    Vector2 dragStartPointerPosCenterDiff = Vector2.zero;

    /// <summary>
    /// 音の設定をする
    /// </summary>
    public void SetSoundConfig()
    {
        if (ConfigData.Instance.MasterOn == false || ConfigData.Instance.SoundOn == false)
        {
            audioSe.mute = true;
        }
        else
        {
            audioSe.mute = false;
        }

        audioSe.volume = ((float)ConfigData.Instance.SoundVolume / 100) * 1.28f;
    }

    #region ドラッグ機能
    /// <summary>
    /// ドラッグ開始の際に発火
    /// </summary>
    /// <param name="eventData">ポインターの情報</param>
    void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
    {
        dragStartTransformPos = transform.position;
        // Offset from the pointer to the pane, kept so the pane does not jump on the first drag
        // event.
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

    /// <summary>
    /// 練習の説明を表示する
    /// </summary>
    public void ShowTrainingInfo(TrainingStrategy train, Person leader)
    {
        SetSoundConfig();
        // Brought to the front of the window order before being activated.
        GetComponent<WindowElement>().SetFront();
        gameObject.SetActive(true);
        transform.Find("DspName").GetComponent<Text>().text = train.Name;
        transform.Find("DspLevel").GetComponent<Text>().text = train.Level.ToString();

        // Level 1 maps to sprite 0 and level 3 to sprite 2; level 0 or below also uses 0.
        var spriteIndex = train.Level - 1 > 0 ? train.Level - 1 : 0;
        levelImage.sprite = levelSprites[spriteIndex];

        string motivationLabel = "ストレス：" + train.BaseMotivateDrain;
        // A negative drain is shown as a motivation gain with the sign flipped, e.g. −3 shows as
        // "やる気UP：3".
        if (train.BaseMotivateDrain < 0)
        {
            int val = train.BaseMotivateDrain * -1;
            motivationLabel = "やる気UP：" + val;
        }

        transform.Find("PaneExplain").Find("DspExplain").GetComponent<Text>().text = "疲労度：" + train.BaseEnergyDrain + "　" + motivationLabel + "\n" + train.Explain;

        ShowLeader(train, leader);

        // ここからアドバイスモード
        if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.TrainingInfo])
        {
            // The else-if chain shows at most one advice per call; general advice comes first, so
            // bunt or breaking-ball advice waits for a later opening.
            ShowTrainingInfoAdvice(leader);
        }
        else if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.Bant] && train.TrainingPlanEnum == TrainingStrategy.TrainingPlan.Bant)
        {
            ShowBantAdvice();
        }
        else if (ConfigData.Instance.AdviceOn && !ConfigData.AdviceFlags[ConfigData.AdviceKey.TrainBreakingBall] && train.TrainingPlanEnum == TrainingStrategy.TrainingPlan.PitchingBreakingBall)
        {
            ShowBreakingBallAdvice();
        }
        // ここまでアドバイスモード
    }

    /// <summary>
    /// 練習情報の初回のアドバイスを表示する
    /// </summary>
    private void ShowTrainingInfoAdvice(Person leader)
    {
        // The flag is set before showing, so this advice never appears again.
        ConfigData.AdviceFlags[ConfigData.AdviceKey.TrainingInfo] = true;

        var messageList = new List<string>();
        var messengerList = new List<Person>();

        messengerList.Add(GameData.Support);
        messageList.Add("練習レベルは３段階あって、練習レベルと生徒のレベルに差がありすぎると、適切な練習効果が得られません。");

        messengerList.Add(GameData.Support);
        messageList.Add("目安としては、能力6ならレベル1、能力16ならレベル2、能力26以上ならレベル3が適切となります。");

        // The last line depends on whether a leader is set: with one it explains tapping the
        // leader, without one it recommends choosing one.
        if (leader != null)
        {
            messengerList.Add(GameData.Support);
            messageList.Add("また、リーダーをタッチするとリーダーの能力が解るので、リーダーの得意分野での練習をさせるようにしましょう。");
        }
        else
        {
            messengerList.Add(GameData.Support);
            messageList.Add("今は練習リーダーが決まっていないので、リーダー決定をお勧めします。もっとも、リーダーの能力が低い場合はリーダーなしの自主トレの方がいい時もありますが…");
        }

        var paneEventMessageScript = transform.parent.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        paneEventMessageScript.MessageIndex = 0;
        paneEventMessageScript.Messengers = messengerList.ToArray();
        paneEventMessageScript.Messages = messageList.ToArray();

        paneEventMessageScript.MessageBackEvent = null;
        // NoFunction as the end event: finishing the advice leaves this window open.
        paneEventMessageScript.MessageEndEvent = NoFunction;

        paneEventMessageScript.ShowMessage();
    }

    /// <summary>
    /// バント練習のアドバイスを表示する
    /// </summary>
    private void ShowBantAdvice()
    {
        ConfigData.AdviceFlags[ConfigData.AdviceKey.Bant] = true;

        var messageList = new List<string>();
        var messengerList = new List<Person>();

        messengerList.Add(GameData.Support);
        messageList.Add("ついおろそかになりがちなバント練習ですが、バントは打撃センスに関係なく誰でも最大40になる良さがあります。（成長スピードは打撃センスに影響します）");

        messengerList.Add(GameData.Support);
        messageList.Add("また、バント練習は体力を余り消費しないので、思わぬ利用価値があります。");

        messengerList.Add(GameData.Support);
        messageList.Add("足の速い生徒のバントを鍛えて、試合でセーフティーバントさせるのもよいでしょう。");

        var paneEventMessageScript = transform.parent.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        paneEventMessageScript.MessageIndex = 0;
        paneEventMessageScript.Messengers = messengerList.ToArray();
        paneEventMessageScript.Messages = messageList.ToArray();
        paneEventMessageScript.MessageBackEvent = null;
        paneEventMessageScript.MessageEndEvent = NoFunction;

        paneEventMessageScript.ShowMessage();
    }

    /// <summary>
    /// 変化球練習のアドバイスを表示する
    /// </summary>
    private void ShowBreakingBallAdvice()
    {
        ConfigData.AdviceFlags[ConfigData.AdviceKey.TrainBreakingBall] = true;

        var messageList = new List<string>();
        var messengerList = new List<Person>();

        messengerList.Add(GameData.Support);
        messageList.Add("変化球練習は手持ちの球種の精度を上げるのが主目的で、新球は通常身につかないのですが、たまに練習仲間から変化球を教わる事があります。");

        messengerList.Add(GameData.Support);
        messageList.Add("新球を習得する可能性はごくまれですが、同じ体格、同じ腕の角度、そして性格的に相性のいい相手から教わるほど習得確率が上がるので、考えて練習相手を選びましょう。");

        var paneEventMessageScript = transform.parent.transform.Find("PaneEventMessage").GetComponent<PaneEventMessageScript>();
        paneEventMessageScript.MessageIndex = 0;
        paneEventMessageScript.Messengers = messengerList.ToArray();
        paneEventMessageScript.Messages = messageList.ToArray();
        paneEventMessageScript.MessageBackEvent = null;
        paneEventMessageScript.MessageEndEvent = NoFunction;

        paneEventMessageScript.ShowMessage();
    }

    /// <summary>
    /// Empty end event for advice messages.
    /// </summary>
    private void NoFunction()
    {
    }

    /// <summary>
    /// With no leader, the plate and skill show placeholders and _manager is cleared, so
    /// OnLeaderClicked opens nothing.
    /// </summary>
    private void ShowLeader(TrainingStrategy train, Person leader)
    {
        if (leader == null)
        {
            _manager = null;
            // Placeholder plate with "なし" and no real leader data.
            rawPlate.Init("なし", "", false, false, 10);
            transform.Find("DspLeaderHumanity").GetComponent<Image>().color = Color.clear;
            transform.Find("LblLeaderSkill1").GetComponent<Text>().text = TrainingStrategy.LeaderSkillToString(train.LeaderSkillEnum);
            // With no leader the rank image is hidden and "-" is shown in its place.
            transform.Find("DspLeaderSkill1").GetComponent<Image>().enabled = false;
            var leaderSkillText = transform.Find("DspLeaderSkill1Text").GetComponent<Text>();
            leaderSkillText.enabled = true;
            leaderSkillText.text = "-";
            return;
        }

        // A manager is shown as is; any other leader is turned into a Manager built from it as a
        // Pitcher, and its TrainingPosition is kept.
        if (leader is Manager)
        {
            _manager = leader as Manager;
            _position = 0;
        }
        else
        {
            _manager = Manager.CreateManager(leader as Pitcher);
            _position = (leader as Player).TrainingPosition;
        }

        rawPlate.Init(_manager.NameFirst, _manager.NameLast, false, false, _position);

        // スプライトは0始まりなのに対し、人間性は1スタートなので
        var spriteIndex = _manager.Humanity - 1 > 0 ? _manager.Humanity - 1 : 0;
        // The humanity image is made visible here after the no-leader case set it to clear.
        var humanityImage = transform.Find("DspLeaderHumanity").GetComponent<Image>();
        humanityImage.sprite = humanNatureSprites[spriteIndex];
        humanityImage.color = Color.white;

        transform.Find("LblLeaderSkill1").GetComponent<Text>().text = TrainingStrategy.LeaderSkillToString(train.LeaderSkillEnum);

        var skillImage = transform.Find("DspLeaderSkill1").GetComponent<Image>();
        var skillText = transform.Find("DspLeaderSkill1Text").GetComponent<Text>();
        // Ranked skills convert the leader's value with Ability40ToStr into a rank sprite;
        // Character shows text instead; only one of the image and the text stays enabled.
        switch (train.LeaderSkillEnum)
        {
            case TrainingStrategy.LeaderSkill.Battery:
                skillImage.sprite = GetSpriteForRank(Player.Ability40ToStr(_manager.SkillBattery));
                skillImage.enabled = true;
                skillText.enabled = false;
                break;
            case TrainingStrategy.LeaderSkill.Batting:
                skillImage.sprite = GetSpriteForRank(Player.Ability40ToStr(_manager.SkillBat));
                skillImage.enabled = true;
                skillText.enabled = false;
                break;
            case TrainingStrategy.LeaderSkill.Character:
                skillText.text = _manager.CharacterString();
                skillText.enabled = true;
                skillImage.enabled = false;
                break;
            case TrainingStrategy.LeaderSkill.Fielding:
                skillImage.sprite = GetSpriteForRank(Player.Ability40ToStr(_manager.SkillFielder));
                skillImage.enabled = true;
                skillText.enabled = false;
                break;
            case TrainingStrategy.LeaderSkill.Running:
                skillImage.sprite = GetSpriteForRank(Player.Ability40ToStr(_manager.SkillRun));
                skillImage.enabled = true;
                skillText.enabled = false;
                break;
            // Any other skill shows empty text and no image.
            default:
                skillText.text = "";
                skillText.enabled = true;
                skillImage.enabled = false;
                break;
        }
    }

    /// <summary>
    /// Xボタンを押した場合発火
    /// </summary>
    public void OnBtnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Does nothing when no leader is set; otherwise opens the manager pane with the stored leader
    /// and position.
    /// </summary>
    public void OnLeaderClicked()
    {
        if (_manager == null)
        {
            return;
        }

        transform.parent.transform.Find("PaneManager").GetComponent<PaneManagerScript>().ShowManagerInfo(_manager, _position, true);
    }

    /// <summary>
    /// Maps rank letters S through F to sprites 0–6; any other string, including an empty one, gets
    /// sprite 7.
    /// </summary>
    public Sprite GetSpriteForRank(string rankStr)
    {
        switch (rankStr)
        {
            case "S":
                return rankSprites[0];
            case "A":
                return rankSprites[1];
            case "B":
                return rankSprites[2];
            case "C":
                return rankSprites[3];
            case "D":
                return rankSprites[4];
            case "E":
                return rankSprites[5];
            case "F":
                return rankSprites[6];
            default:
                return rankSprites[7];
        }
    }
}
