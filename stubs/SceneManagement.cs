// Stands in for the Unity engine: SceneManager. No scene file is written: a scene of this code is
// a root object named after it carrying the scene's scripts; any other scene is only recorded.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes of this code and the scripts (found by name in the game) on their root.</summary>
        static readonly Dictionary<string, string[]> sceneScripts = new Dictionary<string, string[]>
        {
            ["StartScene"] = new[] { "StartSceneScript" },
            ["TrainingScene"] = new[] { "TrainingSceneScript", "Main" },
        };

        static string pendingScene;

        public static string ActiveSceneName { get; private set; }

        /// <summary>The last scene asked for that is not part of this code (InitialScene, GameScene, ...).</summary>
        public static string RequestedScene { get; private set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void ApplyPendingLoad()
        {
            string sceneName = pendingScene;
            pendingScene = null;
            if (sceneName is null)
            {
                return;
            }
            if (!sceneScripts.TryGetValue(sceneName, out string[] scripts))
            {
                RequestedScene = sceneName;
                return;
            }
            // The scene's objects go; the DontDestroyOnLoad ones stay.
            foreach (GameObject root in Engine.sceneRoots)
            {
                root.MarkDestroyed();
            }
            Engine.sceneRoots.Clear();
            ActiveSceneName = sceneName;
            RequestedScene = null;
            var sceneRoot = new GameObject(sceneName);
            foreach (string script in scripts)
            {
                sceneRoot.AddComponent(typeof(SceneManager).Assembly.GetType(script, true));
            }
        }

        internal static void Reset()
        {
            pendingScene = null;
            ActiveSceneName = null;
            RequestedScene = null;
        }
    }
}
