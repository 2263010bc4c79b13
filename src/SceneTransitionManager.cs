/*
 * Keeps one persistent object that fades a screen cover in and out around scene changes. Show
 * turns off touch and plays the fade forward, and its callback runs when the fade finishes or,
 * with the wind effect on, when the wind animation completes. The default scene callback loads the
 * scene and then calls Hide, which turns touch back on, plays the fade in reverse and runs its own
 * callback at the end. Instance finds or creates the object on first use and returns null while
 * applicationIsQuitting is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using Spine.Unity;

public class SceneTransitionManager : MonoBehaviour
{
    static SceneTransitionManager _instance = null;

    SceneTransitionManager.Scene m_scene;
    public SceneTransitionManager.Scene scene { get { return m_scene; } }

    public SkeletonAnimation m_windSpine;
    static bool applicationIsQuitting = false;
    public static SceneTransitionManager Instance
    {
        get
        {
            if (applicationIsQuitting)
            {
                return null;
            }

            if (_instance == null)
            {
                // Reuses a copy already in the scene and instantiates the prefab only if none is
                // found.
                _instance = FindObjectOfType(typeof(SceneTransitionManager)) as SceneTransitionManager;
                if (_instance == null)
                {
                    _instance = Instantiate(ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "SM/SceneTransitionManager")).GetComponent<SceneTransitionManager>();
                    _instance.transform.localPosition = Vector3.zero;
                    _instance.transform.localScale = Vector3.one;
                    _instance.gameObject.name = _instance.GetType().Name;
                }
            }

            return _instance;
        }
    }

    public TweenAlpha m_tweenAlpha;
    public SpriteRenderer m_sprite;
    public System.Action m_callback;
    bool m_windEffect;
    /// <summary>
    /// Indexed by the Scene value, so its order must match the enum: Awaken (1) and WeaponFactory
    /// (2) both load the Factory scene.
    /// </summary>
    string[] m_sceneNames = new string[] { "Lobby", "Factory", "Factory", "Prologue", "Challenge" };

    public enum Scene
    {
        Lobby,
        Awaken,
        WeaponFactory,
        Prologue,
        Challenge,
    }

    void Awake()
    {
        // Keeps the cover alive through the scene load, so the Hide that follows LoadScene still
        // has an object to fade.
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (m_tweenAlpha)
        {
            // The callback is cleared before it runs, so each fade fires its callback at most once
            // and a Hide called from it keeps its own callback.
            m_tweenAlpha.AddOnFinished(delegate () {
                System.Action callback = m_callback;
                m_callback = null;
                if (callback != null)
                {
                    callback();
                }
            });
        }
    }

    public void Show(Scene scene, System.Action showCallback = null, System.Action HideCallback = null, bool windEffect = false)
    {
        // Only Awaken, WeaponFactory and Challenge save the last connect time before the change;
        // Lobby and Prologue skip it.
        switch (scene)
        {
            case Scene.Awaken:
            case Scene.WeaponFactory:
            case Scene.Challenge:
                SMUser.Instance.SaveLastConnectTime();
                break;
            default:
                break;
        }

        m_scene = scene;
        m_windEffect = windEffect;

        // Without a showCallback, the fully shown cover loads the target scene and then hides with
        // HideCallback; passing a showCallback replaces both steps, so HideCallback is then never
        // used.
        Show(showCallback != null ? showCallback : delegate() {
            SceneManager.LoadScene(m_sceneNames[(int)scene]);
            Hide(HideCallback);
        });
    }

    public void Show(System.Action finishedCallback, bool windEffect)
    {
        m_windEffect = windEffect;
        Show(finishedCallback);
    }

    public void Show(System.Action finishedCallback)
    {
        SMUser.TouchEnabled = false;
        m_callback = finishedCallback;

        if (m_windSpine && m_windEffect)
        {
            // Clears the fade's callback so finishedCallback runs once, from the wind animation's
            // completion, not from the end of the fade.
            m_callback = null;
            m_windSpine.gameObject.SetActive(true);
            m_windSpine.Initialize(true);
            m_windSpine.state.SetAnimation(0, "animation", false);
            // Initialize(true) above makes a fresh state, so the handler of an earlier Show goes
            // with the old state.
            m_windSpine.state.Complete += delegate (Spine.TrackEntry trackEntry) {
                if (finishedCallback != null)
                {
                    finishedCallback();
                }
            };

            SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "scene_change", false);
        }

        if (m_tweenAlpha)
        {
            m_tweenAlpha.PlayForward();
        }
    }

    public void Hide(System.Action finishedCallback = null)
    {
        // Touch comes back as soon as hiding starts, not when the reverse fade ends.
        SMUser.TouchEnabled = true;
        m_callback = finishedCallback;

        if (m_tweenAlpha)
        {
            m_tweenAlpha.PlayReverse();
        }
    }
}
