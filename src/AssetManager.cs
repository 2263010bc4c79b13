/// <summary>
/// The kinds of asset that ResourcesManager.LoadAsset is asked for.
/// </summary>
public static class AssetManager
{
    public enum AssetBundleType
    {
        None,
        Prefab,
        Texture,
    }
}
