using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Every test starts from a fresh engine, fresh game state (GameData, ConfigData and the
/// tournament table are static) and its own save folder; randomness is fixed.
/// </summary>
public abstract class TestBase : IDisposable
{
    protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected TestBase()
    {
        Engine.Reset();
        Application.persistentDataPath = DataDir;
        Directory.CreateDirectory(DataDir);
        UnityEngine.Random.InitState(1);

        GameData.NowTurn = 0;
        GameData.SetSchool(null);
        GameData.SetManager(null);
        GameData.Support = null;
        GameData.SetMyPlayers(null);
        GameData.TrainingPlans = new Dictionary<int, Dictionary<int, TrainingStrategy>>();
        GameData.TrainingLeaders = new Dictionary<int, Dictionary<int, Person>>();
        GameData.GameScheduleList = new List<GameSchedule>();
        GameData.RequestedSchools = new List<School>();
        GameData.TutorialPhase = 0;
        GameData.IsTutorialWaiting = false;
        GameData.IsFromGame = false;
        GameData.IsStartingTournamentGame = false;
        GameData.IsSelectSpecialTrainingMode = false;
        GameData.HelpEventFlags = null;
        GameData.PreScene = null;

        ConfigData.Instance.ToDafault();
        foreach (ConfigData.AdviceKey key in Enum.GetValues(typeof(ConfigData.AdviceKey)))
            ConfigData.AdviceFlags[key] = false;
        ConfigData.ScreenStatus.Clear();
        ConfigData.IsShowHeartMatch = false;
        ConfigData.IsShowMotivation = false;

        TournamentManager.TournamentTable.Clear();
        TournamentManager.IsCreatingTournament = false;
    }

    /// <summary>A host session on the title screen, saving into this test's folder.</summary>
    protected HostSession StartTitle() => new HostSession("StartScene", DataDir);

    /// <summary>The title, then a new game (as InitialScene would make it) in the training scene; the tutorial off unless asked.</summary>
    protected HostSession StartNewGame(int stateId = 13, int schoolId = 1301, bool tutorial = false)
    {
        HostSession session = StartTitle();
        ConfigData.Instance.TutorialOn = tutorial;
        session.Execute("newgame " + stateId + " " + schoolId);
        return session;
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(DataDir, true); } catch (IOException) { }
    }
}
