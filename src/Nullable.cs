/// <summary>
/// Base of the game's rows, popup data and runtime objects: tested with if (x), false for null.
/// </summary>
public class Nullable
{
    public static implicit operator bool(Nullable o)
    {
        return o != null;
    }
}
