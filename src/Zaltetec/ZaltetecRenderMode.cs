namespace Zaltetec
{
    /// <summary>
    /// Same numeric members as Engine.ERenderMode, since ChangeRendermode casts by value.
    /// </summary>
    public enum ZaltetecRenderMode
    {
        Shaded,
        Albedo,
        Normal
    }
}
