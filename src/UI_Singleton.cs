/*
 * Gives each UI type T one shared instance: Instance returns the cached object, else the first one
 * found in the scene, else a new GameObject named after the type. Destroying any instance clears
 * the static reference, so the next lookup searches again. After the application quits, Instance
 * returns null instead of creating a new object.
 */
using UnityEngine;

public abstract class UI_Singleton<T> : MonoBehaviour
    where T : MonoBehaviour
{
    private static bool applicationIsQuitting = false;

    private static T _instance;

    protected Transform _cachedTransform;

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting)
                return null;

            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.name = _instance.GetType().FullName;
                }
            }

            return _instance;
        }
    }

    public static bool HasInstance
    {
        get
        {
            return !IsDestroyed;
        }
    }

    public static bool IsDestroyed
    {
        get
        {
            // Unity's == reports destroyed objects as null, so this is also true after the
            // instance has been destroyed.
            if (_instance == null)
                return true;
            return false;
        }
    }

    protected virtual void OnDestroy()
    {
        _instance = null;
        _cachedTransform = null;

        // Each time a singleton is destroyed, unused assets are unloaded and a generation-0
        // collection is forced.
        Resources.UnloadUnusedAssets();
        System.GC.Collect(0, System.GCCollectionMode.Forced);
    }

    protected virtual void OnApplicationQuit()
    {
        _instance = null;
        _cachedTransform = null;
        applicationIsQuitting = true;
    }

    public Transform cachedTransform
    {
        get
        {
            if (HasInstance && _cachedTransform == null)
            {
                _cachedTransform = _instance.transform;
            }

            return _cachedTransform;
        }
    }

    public virtual void ShowUI(params object[] param)
    {
        gameObject.SetActive(true);
    }

    public virtual void HideUI()
    {
        Destroy(_instance.gameObject);
    }

    public virtual void Refresh()
    {
        
    }
}
