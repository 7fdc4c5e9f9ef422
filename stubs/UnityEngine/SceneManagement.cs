// Stand-in for the Unity engine: the scene list by build index, as the start registers it. It is
// not the engine; it does only what the scripts, the start and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static int loaded = -1, pending = -1;

        /// <summary>At the end of the frame, replaces the loaded scene with a fresh build of this one.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        public static Scene GetActiveScene() => new Scene { name = scenes[loaded].name };
    }
}
