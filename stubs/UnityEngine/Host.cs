// Stand-in only (no Unity counterpart): plays the engine's part for the example and the tests: frames, scenes, prefabs, device input.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Set by Application.Quit: the game asked to quit.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>
        /// The last address given to Application.OpenURL.
        /// </summary>
        public static string LastUrl { get; internal set; }

        /// <summary>
        /// Back to a fresh start: every object destroyed at once (OnDisable, OnDestroy), invokes,
        /// coroutines, scene builders and prefabs dropped, Time at 0, no input, a 1136x640 Android
        /// device. PlayerPrefs stay in their folder.
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            SceneManager.Reset();
            Resources.Reset();
            Time.Reset();
            Input.Reset();
            Screen.width = 1136;
            Screen.height = 640;
            Application.platform = RuntimePlatform.Android;
            Application.targetFrameRate = -1;
            Debug.logger.logEnabled = true;
            QuitRequested = false;
            LastUrl = null;
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds: time advances, pending Starts, Update, due Invokes and
        /// coroutines, LateUpdate, end-of-frame coroutines, destruction, a scene load asked for.
        /// Objects destroyed between frames go at the end of the next one.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            Engine.Step();
            Input.EndFrame();
        }

        /// <summary>
        /// Runs frames of step seconds until seconds have passed.
        /// </summary>
        public static void Run(float seconds, float step = 1f / 30f)
        {
            int frames = (int)Math.Ceiling(seconds / step - 0.0001f);
            for (int i = 0; i < frames; i++)
                Step(step);
        }

        /// <summary>
        /// What SceneManager.LoadScene(name) builds: the builder makes the scene's objects and wires
        /// their fields; they wake (Awake, OnEnable) together when it returns, as a loaded scene does.
        /// </summary>
        public static void RegisterScene(string name, Action builder)
        {
            SceneManager.s_builders[name] = builder;
        }

        /// <summary>
        /// What Resources.Load(path) gives: the object and its children become an asset (no longer in
        /// the scene, found, updated or destroyed by a scene load). Built outside a prefab builder,
        /// its scripts have already woken; the overload with a builder keeps them asleep as Unity's
        /// prefabs are.
        /// </summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MakeAsset(prefab);
            Resources.s_prefabs[path] = prefab;
        }

        /// <summary>
        /// Builds the prefab with the builder (objects it makes are assets and never wake) and registers it.
        /// </summary>
        public static void RegisterPrefab(string path, Func<GameObject> builder)
        {
            Engine.assetBuild++;
            try
            {
                RegisterPrefab(path, builder());
            }
            finally
            {
                Engine.assetBuild--;
            }
        }

        private static void MakeAsset(GameObject go)
        {
            go.m_isAsset = true;
            Engine.objects.Remove(go);
            foreach (Component c in go.m_components)
            {
                if (c is MonoBehaviour mb)
                    Engine.Forget(mb);
            }
            foreach (Transform child in go.m_transform.m_children)
                MakeAsset(child.m_gameObject);
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetPlatform(RuntimePlatform platform)
        {
            Application.platform = platform;
        }

        /// <summary>
        /// Input.GetKeyDown(key) is true during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            Input.s_pressed.Add(key);
        }

        /// <summary>
        /// Input.GetMouseButtonUp(0) is true during the next frame.
        /// </summary>
        public static void ReleaseMouse()
        {
            Input.s_released = true;
        }

        /// <summary>
        /// The device pauses (true) or resumes (false) the app: OnApplicationPause to every live script.
        /// </summary>
        public static void Pause(bool paused)
        {
            Engine.SendToAll("OnApplicationPause", paused, true);
        }

        /// <summary>
        /// The device closes the app: OnApplicationQuit to every live script.
        /// </summary>
        public static void Quit()
        {
            Engine.SendToAll("OnApplicationQuit", null, false);
        }
    }
}
