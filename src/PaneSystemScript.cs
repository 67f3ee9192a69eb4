/*
 * Drives the system menu pane: Save and Load open the sibling PaneFile pane in the matching mode
 * and hide this pane, Config opens the config pane, Start leaves for StartScene, and Close asks
 * through ModalPanel before quitting the application. Showing the pane goes through ChangeActive,
 * which reapplies the sound settings first, while every route that opens another pane hides this
 * one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// システム画面関係の処理のスクリプト
/// </summary>
public class PaneSystemScript : MonoBehaviour
{
    [SerializeField] AudioSource audioSe = null;

    /// <summary>
    /// 音の設定をする
    /// </summary>
    public void SetSoundConfig()
    {
        // Muted when either the master switch or the sound switch is off; the volume is still
        // written.
        if (ConfigData.Instance.MasterOn == false || ConfigData.Instance.SoundOn == false)
        {
            audioSe.mute = true;
        }
        else
        {
            audioSe.mute = false;
        }

        // Maps the 0–100 setting by 1.28, e.g. 50 gives 0.64.
        audioSe.volume = ((float)ConfigData.Instance.SoundVolume / 100) * 1.28f;
    }

    /// <summary>
    /// セーブボタンをクリックした際に発火
    /// ファイルを開き、ファイルを開いた親の画像を非表示にする
    /// </summary>
    public void OnBtnSaveClicked()
    {
        // PaneFile is found as a sibling under the same parent; it is shown before being switched
        // into save mode.
        GameObject paneFile = transform.parent.Find("PaneFile").gameObject;
        paneFile.GetComponent<PaneFileScript>().Show();
        paneFile.GetComponent<PaneFileScript>().InitSaveMode();
        ChangeActive(false);

        // セーブ時に変更された場合に更新が必要な情報を更新する
        TrainingSceneScript.Instance.OnBtnSaveClick();
    }

    /// <summary>
    /// ロードボタンをクリックした際に発火
    /// ファイルを開き、ファイルを開いた親の画像を非表示にする
    /// </summary>
    public void OnBtnLoadClicked()
    {
        // Same sibling pane as save, switched into load mode instead.
        GameObject paneFile = transform.parent.Find("PaneFile").gameObject;
        paneFile.GetComponent<PaneFileScript>().Show();
        paneFile.GetComponent<PaneFileScript>().InitLoadMode();
        ChangeActive(false);
    }

    /// <summary>
    /// スタートボタンをクリックした際に発火
    /// BGMを止めるし、StartSceneに戻る
    /// </summary>
    public void OnBtnStartClicked()
    {
        // The background music object owned by StartSceneScript is destroyed before StartScene
        // loads.
        Destroy(StartSceneScript.Instance.AudioBgm.gameObject);
        SceneManager.LoadScene("StartScene");
    }

    /// <summary>
    /// コンフィグボタンをクリックした際に発火
    /// ファイルを開き、ファイルを開いた親の画像を非表示にする
    /// </summary>
    public void OnBtnConfigClicked()
    {
        PaneConfigScript.Instance.Show();
        ChangeActive(false);
    }

    /// <summary>
    /// クローズボタンをクリックした際に発火
    /// </summary>
    public void OnBtnCloseClicked()
    {
        // GameEnd runs only on Yes; DummyMethod fills the remaining callback slots so the other
        // answers just close the box.
        ModalPanel.Instance().MessageBox(null, "ゲーム終了", "ゲームを終了しますか?", GameEnd, DummyMethod, DummyMethod, DummyMethod, false, "YesNo", true, false);
    }

    /// <summary>
    /// ゲーム終了させる
    /// </summary>
    private void GameEnd()
    {
        // Application.Quit does nothing inside the Unity editor, only in a built player.
        Application.Quit();

    }

    /// <summary>
    /// 何もしないメソッド
    /// </summary>
    private void DummyMethod()
    {
    }

    /// <summary>
    /// Xボタンをクリックした際に発火
    /// </summary>
    public void OnBtnWindowClose()
    {
        ChangeActive(false);
    }

    /// <summary>
    /// Sound settings are refreshed only when showing, so changes made in the config pane take
    /// effect on the next opening.
    /// </summary>
    public void ChangeActive(bool toActive)
    {
        if (toActive)
        {
            SetSoundConfig();
        }
        gameObject.SetActive(toActive);
    }

}
