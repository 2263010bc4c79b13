// Stand-in for UnityEngine.SceneManagement.SceneManager: a scene is what its Host.RegisterScene builder makes.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_name;

        internal Scene(string name)
        {
            m_name = name;
        }

        public string name
        {
            get { return m_name; }
        }
    }

    public class SceneManager
    {
        internal static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        private static string s_activeScene = "";
        private static string s_pending;

        /// <summary>
        /// Asked for during a frame, the scene loads at the end of that frame; asked for between
        /// frames (a test, the example), it loads at once.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Engine.inFrame)
                s_pending = sceneName;
            else
                Load(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(s_activeScene);
        }

        internal static void LoadPending()
        {
            if (s_pending == null)
                return;
            string sceneName = s_pending;
            s_pending = null;
            Load(sceneName);
        }

        // Destroys every root object not kept by DontDestroyOnLoad, then builds the scene; its
        // objects wake together once it is built.
        private static void Load(string sceneName)
        {
            if (!s_builders.TryGetValue(sceneName, out Action builder))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.m_transform.m_parent is null && !go.m_dontDestroyOnLoad)
                    Engine.DestroyNow(go);
            }
            s_activeScene = sceneName;
            Engine.suspend++;
            try
            {
                builder();
            }
            finally
            {
                Engine.EndSuspend();
            }
        }

        internal static void Reset()
        {
            s_builders.Clear();
            s_activeScene = "";
            s_pending = null;
        }
    }
}

// Stand-in for the UnityEngine.UI namespace: the game imports it but uses none of its types.
namespace UnityEngine.UI
{
}
