// Stand-in for the Unity engine: Application, the player's folders and platform; level loads are only recorded.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Gives fixed player flags and replaceable folder paths, and records each level load in
    /// LevelRequests without loading anything.
    /// </summary>
    public static class Application
    {
        static string s_dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        static string s_persistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");

        // Each LoadLevel* call, as "Method:level" (for example "LoadLevelAdditiveAsync:Bench").
        public static readonly List<string> LevelRequests = new List<string>();

        public static string dataPath { get { return s_dataPath; } }

        public static string persistentDataPath { get { return s_persistentDataPath; } }

        public static void SetDataPath(string path)
        {
            s_dataPath = path;
        }

        public static void SetPersistentDataPath(string path)
        {
            s_persistentDataPath = path;
        }

        /// <summary>
        /// This flag, isPlaying, isWebPlayer and platform return fixed values, unlike Unity, where
        /// they report the running player.
        /// </summary>
        public static bool isEditor { get { return false; } }

        public static bool isPlaying { get { return true; } }

        public static bool isWebPlayer { get { return false; } }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        // Every level counts as fully streamed.
        public static float GetStreamProgressForLevel(string levelName)
        {
            return 1f;
        }

        public static bool CanStreamedLevelBeLoaded(string levelName)
        {
            return true;
        }

        public static void LoadLevel(string name)
        {
            LevelRequests.Add("LoadLevel:" + name);
        }

        public static void LoadLevelAdditive(string name)
        {
            LevelRequests.Add("LoadLevelAdditive:" + name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LevelRequests.Add("LoadLevelAsync:" + name);
            return new AsyncOperation();
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            LevelRequests.Add("LoadLevelAdditiveAsync:" + name);
            return new AsyncOperation();
        }
    }
}
