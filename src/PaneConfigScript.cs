/*
 * Settings pane of the training screen. Toggles and sliders write straight into
 * ConfigData.Instance, and sound changes are applied at once to the BGM source and the scene's
 * effect sounds. Labels are rebuilt after every change, and the settings are written to storage
 * when the pane is closed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 設定画面
/// </summary>
public class PaneConfigScript : MonoBehaviour
{
    /// <summary>
    /// 育成画面の設定画面
    /// </summary>
    public static PaneConfigScript Instance
    {
        // Looked up by name on every access. Transform.Find also reaches the pane while it is
        // inactive, but GameObject.Find needs the TrainingScene object to be active.
        get { return GameObject.Find("TrainingScene").transform.Find("PaneConfig").GetComponent<PaneConfigScript>(); }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Refresh();
    }

    // 今の設定を表示する
    private void Refresh()
    {
        ConfigData config = ConfigData.Instance;
        transform.Find("TextMaster").GetComponent<Text>().text = "サウンド：" + OnOff(config.MasterOn);
        transform.Find("TextMusic").GetComponent<Text>().text = "BGM：" + OnOff(config.MusicOn) + "　音量 " + config.MusicVolume;
        transform.Find("TextSound").GetComponent<Text>().text = "効果音：" + OnOff(config.SoundOn) + "　音量 " + config.SoundVolume;
        transform.Find("TextTutorial").GetComponent<Text>().text = "チュートリアル：" + OnOff(config.TutorialOn);
        transform.Find("TextAdvice").GetComponent<Text>().text = "アドバイス：" + OnOff(config.AdviceOn);
    }

    private static string OnOff(bool isOn)
    {
        return isOn ? "ON" : "OFF";
    }

    public void OnToggleMaster(bool isOn)
    {
        ConfigData.Instance.MasterOn = isOn;
        ApplySound();
    }

    public void OnToggleMusic(bool isOn)
    {
        ConfigData.Instance.MusicOn = isOn;
        ApplySound();
    }

    public void OnToggleSound(bool isOn)
    {
        ConfigData.Instance.SoundOn = isOn;
        ApplySound();
    }

    /// <summary>0-100</summary>
    public void OnChangeMusicVolume(int volume)
    {
        ConfigData.Instance.MusicVolume = volume;
        ApplySound();
    }

    /// <summary>0-100</summary>
    public void OnChangeSoundVolume(int volume)
    {
        ConfigData.Instance.SoundVolume = volume;
        ApplySound();
    }

    public void OnToggleTutorial(bool isOn)
    {
        // Tutorial and advice flags affect no sound, so only the labels are refreshed.
        ConfigData.Instance.TutorialOn = isOn;
        Refresh();
    }

    public void OnToggleAdvice(bool isOn)
    {
        ConfigData.Instance.AdviceOn = isOn;
        Refresh();
    }

    // BGMは育成画面の開始時と同じ、効果音は育成画面のRefreshSound
    private void ApplySound()
    {
        AudioSource bgm = StartSceneScript.Instance.AudioBgm;
        // Music is muted if either the master switch or the music switch is off.
        bgm.mute = ConfigData.Instance.MasterOn == false || ConfigData.Instance.MusicOn == false;
        // Volume 0 to 100 is scaled into 0 to 0.32, so 50 gives 0.16.
        bgm.volume = ConfigData.Instance.MusicVolume / 100.0f * 0.32f;
        TrainingSceneScript.Instance.RefreshSound();
        Refresh();
    }

    /// <summary>
    /// 閉じる時に設定を保存する（次の起動時にConfigDao.LoadConfigが読む）
    /// </summary>
    public void OnBtnClose()
    {
        // Changes take effect immediately, but are saved here, on close.
        new ConfigDao().SaveConfig();
        new ScreenDao().SaveScreen();
        gameObject.SetActive(false);
    }
}
