/*
 * Tests the title scene: the default and saved sound settings applied to the music and effect
 * sources, and the start and quit buttons. Bgm and Se look up their sources again on each access,
 * so they follow whichever StartScene is current.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TitleTests : TestBase
{
    static AudioSource Bgm => StartSceneScript.Instance.AudioBgm;
    static AudioSource Se => GameObject.Find("StartScene/audioSe").GetComponent<AudioSource>();

    [Fact]
    public void TitleAppliesDefaultSettingsThenNewGameAndQuit()
    {
        HostSession session = StartTitle();

        // Default settings give 0.16 for music and 0.64 for effects.
        Assert.Equal(0.16f, Bgm.volume, 3);
        Assert.Equal(0.64f, Se.volume, 3);
        Assert.False(Bgm.mute || Se.mute);
        Assert.Equal(SoundManager.SceneCategory.StartScene, Bgm.GetComponent<SoundManager>().BgmSceneCategory);

        session.Execute("click \"\" StartSceneScript OnBtnInitialStart");
        Assert.Equal("InitialScene", SceneManager.RequestedScene);
        session.Execute("click \"\" StartSceneScript OnBtnGameEnd");
        Assert.True(Application.QuitRequested);
    }

    [Fact]
    public void SavedSettingsMuteAndKeepVolumeWithinOne()
    {
        ConfigData.Instance.MusicVolume = 100;
        ConfigData.Instance.SoundVolume = 100;
        ConfigData.Instance.MusicOn = false;
        new ConfigDao().SaveConfig();
        ConfigData.Instance.ToDafault();

        StartTitle();
        // At saved volume 100, music plays at 0.32, twice its default, while effects clamp at 1.
        Assert.Equal(0.32f, Bgm.volume, 3);
        Assert.True(Bgm.mute);
        Assert.Equal(1f, Se.volume);
        Assert.False(Se.mute);

        // With MasterOn false, both sources are muted.
        ConfigData.Instance.MasterOn = false;
        new ConfigDao().SaveConfig();
        StartTitle();
        Assert.True(Bgm.mute && Se.mute);
    }

    [Fact]
    public void ButtonsWaitForTheTextures()
    {
        // The scene is loaded without a host session, so the test controls frames itself; clicks
        // before the frames run request nothing.
        SceneManager.LoadScene("StartScene");
        Engine.Frame();
        var title = GameObject.Find("StartScene").GetComponent<StartSceneScript>();
        title.OnBtnInitialStart();
        title.OnBtnGameEnd();
        Engine.Frame();
        Assert.Null(SceneManager.RequestedScene);
        Assert.False(Application.QuitRequested);

        // After the frames, the same start click requests InitialScene.
        title.OnBtnInitialStart();
        Engine.Frame();
        Assert.Equal("InitialScene", SceneManager.RequestedScene);
    }
}
