using UnityEngine;

/// <summary>
/// Loads the game's assets by path. Every kind of asset (prefab, texture, skeleton) lives under
/// Resources here, so the bundle type only says what kind it is.
/// </summary>
public static class ResourcesManager
{
    public static T LoadAsset<T>(AssetManager.AssetBundleType type, string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
