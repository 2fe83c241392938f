// Stand-in for Unity's scene loading (UnityEngine.SceneManagement), not Unity's code. There are no
// scene files: the host registers, under each scene's name, the code that builds its objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Stand-in only: what builds each scene, by name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        /// <summary>Stand-in only: the name of the loaded scene.</summary>
        public static string activeScene { get; private set; }
        static string loading;

        /// <summary>The scenes swap at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => loading = sceneName;

        internal static void SwapIfLoaded()
        {
            if (loading == null) return;
            Engine.Clear();
            activeScene = loading;
            loading = null;
            scenes[activeScene]();
        }
    }
}
