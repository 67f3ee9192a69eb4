/*
 * Drives the start screen. Start loads the config, sets mute and volume on the music and
 * sound-effect sources, then awaits texture initialisation. The three button handlers do nothing
 * until that callback hides the black cover and sets the loaded flag. A static instance gives
 * other code access to this script and its music source.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// スタート画面のやつ
/// </summary>
public class StartSceneScript : MonoBehaviour
{
    [SerializeField]
    private PaneFileScript paneFile = default;
    /// <summary>
    /// It is set only inside the texture callback, and every button handler checks it first, so
    /// clicks made before loading finishes are ignored.
    /// </summary>
    private bool isTextureLoaded = false;
    [SerializeField]
    private Image frontBlackImage = default;
    [SerializeField]
    private AudioSource audioBgm = default;
    [SerializeField]
    private AudioSource audioSe = default;
    private static StartSceneScript instance;

    private async void Start()
    {
        instance = this;

        ConfigDao configDao = new ConfigDao();
        // If the config fails to load, defaults are applied before any volume setting is read.
        if (!configDao.LoadConfig())
            ConfigData.Instance.ToDafault();

        // Volume settings are percentages scaled to a ceiling of 0.32 for music, so a setting of
        // 50 gives 0.16.
        audioBgm.volume = (float)ConfigData.Instance.MusicVolume / 100 * 0.32f;
        if (ConfigData.Instance.MasterOn && ConfigData.Instance.MusicOn)
        {
            audioBgm.mute = false;
        }
        else
        {
            audioBgm.mute = true;
        }

        if (ConfigData.Instance.MasterOn && ConfigData.Instance.SoundOn)
        {
            audioSe.mute = false;
        }
        else
        {
            audioSe.mute = true;
        }

        // Sound effects scale against 1.28 instead, so a setting of 50 gives 0.64.
        audioSe.volume = (float)ConfigData.Instance.SoundVolume / 100 * 1.28f;

        SoundManager bgm = audioBgm.gameObject.GetComponent<SoundManager>();
        bgm.BgmSceneCategory = SoundManager.SceneCategory.StartScene;

        
        //テクスチャを全て作成
        await TextureChanger.Instance.InitTexture(() =>
        {
            //メッシュを作成
            TextureChanger.Instance.ResetIsMeshConfiged();
            frontBlackImage.gameObject.SetActive(false);
            this.isTextureLoaded = true;
        });
    }

    /// <summary>
    /// インスタンスのgetter
    /// </summary>
    public static StartSceneScript Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// bgmのgetter,setter
    /// </summary>
    public AudioSource AudioBgm
    {
        get { return audioBgm; }
        set { audioBgm = value; }
    }

    /// <summary>
    /// はじめからボタンを押したとき
    /// </summary>
    public void OnBtnInitialStart()
    {
        if (isTextureLoaded)
        {
            SceneManager.LoadScene("InitialScene");
        }
    }
    /// <summary>
    /// つづきからボタンを押したとき
    /// </summary>
    public void OnBtnLoadStart()
    {
        if (isTextureLoaded)
        {
            paneFile.Show();
            paneFile.InitLoadMode();
        }
    }

    /// <summary>
    /// ゲーム終了ボタンを押したとき
    /// </summary>
    public void OnBtnGameEnd()
    {
        if (isTextureLoaded)
        {
            Application.Quit();
        }
    }
}
