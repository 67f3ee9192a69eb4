/*
 * Save/load pane over five numbered slots, working in one of three modes. It can save the current
 * game, load a whole game and restart TrainingScene, or copy a saved day's practice plan into the
 * day being edited. Init sets the mode and title and redraws the slot list, and OnBtnSlot then
 * acts according to the mode.
 */
using SaveData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// セーブ・ロードのファイル画面
/// </summary>
public class PaneFileScript : MonoBehaviour
{
    /// <summary>
    /// Slots are numbered 1 to MAX_SLOT, matching the Slot1 to Slot5 labels.
    /// </summary>
    private const int MAX_SLOT = 5;

    private enum Mode
    {
        Save,
        Load,
        TrainLoad
    }

    private Mode mode;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void InitSaveMode()
    {
        Init(Mode.Save, "セーブ");
    }

    public void InitLoadMode()
    {
        Init(Mode.Load, "ロード");
    }

    /// <summary>
    /// セーブデータの同じ曜日の練習予定を、編集中の曜日に読み込む
    /// </summary>
    public void InitTrainLoadMode()
    {
        Init(Mode.TrainLoad, "練習予定のロード");
    }

    private void Init(Mode mode, string title)
    {
        this.mode = mode;
        transform.Find("TextTitle").GetComponent<Text>().text = title;
        SetMessage("");
        ShowSlots();
    }

    // スロット一覧
    private void ShowSlots()
    {
        for (int slot = 1; slot <= MAX_SLOT; slot++)
        {
            SavedGame saved = SavedGame.Read(slot);
            // Empty slots show as no data.
            transform.Find("Slot" + slot).GetComponent<Text>().text = slot + ": " + (saved == null ? "データなし" : saved.DateStr + "　" + saved.SchoolName);
        }
    }

    private void SetMessage(string message)
    {
        transform.Find("TextMessage").GetComponent<Text>().text = message;
    }

    public void OnBtnSlot(int slot)
    {
        if (mode == Mode.Save)
        {
            // Saving overwrites the slot without asking, and also saves screen data.
            SavedGame.FromGameData().Write(slot);
            new ScreenDao().SaveScreen();
            ShowSlots();
            SetMessage(slot + "番にセーブしました。");
            return;
        }

        SavedGame saved = SavedGame.Read(slot);
        if (saved == null)
        {
            SetMessage(slot + "番にはデータがありません。");
            return;
        }
        // A plan load needs the same school and a save whose turn is not later than now, so a save
        // from turn 12 is refused on turn 10.
        if (mode == Mode.TrainLoad && (saved.School.Id != GameData.GetMySchool().Id || saved.Turn > GameData.NowTurn))
        {
            SetMessage("他の学校や未来日のセーブデータは使えません。");
            return;
        }
        // The pane closes before the scene load or the day change.
        gameObject.SetActive(false);
        if (mode == Mode.Load)
        {
            saved.ToGameData();
            SceneManager.LoadScene("TrainingScene");
            return;
        }

        // Copies the saved plan for the weekday being edited.
        saved.SetDayPlan(TrainingSceneScript.Instance.OperateDay);
        TrainingSceneScript.Instance.StartDayChange();
    }

    public void OnBtnClose()
    {
        gameObject.SetActive(false);
    }
}
