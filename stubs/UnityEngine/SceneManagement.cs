// Stand-in for Unity's scene management (UnityEngine.SceneManagement), which can't be had here: the
// example registers each scene, in build order, as code that builds its objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public int buildIndex { get; internal set; }

        public GameObject[] GetRootGameObjects() => SceneManager.roots.ToArray();
    }

    public static class SceneManager
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static Scene active;
        internal static List<GameObject> roots = new List<GameObject>();
        internal static int? pending;

        /// <summary>
        /// For the example: the next scene in build order.
        /// </summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// At the end of the frame every object of the current scene goes and that scene is built.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            int index = scenes.FindIndex(s => s.name == sceneName);
            if (index < 0)
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            pending = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
                throw new ArgumentException("Scene " + sceneBuildIndex + " is not in the build");
            pending = sceneBuildIndex;
        }

        internal static void Load(int index)
        {
            pending = null;
            roots = new List<GameObject>();
            active = new Scene { name = scenes[index].name, buildIndex = index };
            PlayerLoop.building = true;
            try
            {
                scenes[index].build();
            }
            finally
            {
                PlayerLoop.building = false;
            }
            foreach (GameObject root in roots.ToArray())
                PlayerLoop.Activate(root);
        }
    }
}
