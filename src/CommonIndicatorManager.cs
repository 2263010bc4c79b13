/// <summary>
/// The loading indicator shown while a purchase, a sign-in or a cloud save is under way; the
/// back key is ignored while it is up.
/// </summary>
public static class CommonIndicatorManager
{
    public static bool IsShowIndicator { get; private set; }

    public static void Show()
    {
        IsShowIndicator = true;
    }

    public static void Hide()
    {
        IsShowIndicator = false;
    }
}
