namespace Zaltetec
{
    /// <summary>
    /// Same numeric members as Engine.EImGuiCondition, since SetNextWindowPosCenter casts by value.
    /// </summary>
    public enum ZaltetecImGuiCondition
    {
        None = 0,
        Always = 1,
        Once = 2,
        FirstUseEver = 4,
        Appearing = 8
    }
}
