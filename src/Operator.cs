namespace Lorneren
{
    /// <summary>
    /// How a skill's value applies: added to the stat, or multiplying it.
    /// </summary>
    public enum Operator
    {
        Adds,
        Multiplies,
    }
}
