namespace Zaltetec
{
    /// <summary>
    /// Same numeric members as Engine.ERendererType, since SetRenderer casts by value.
    /// </summary>
    public enum ZaltetecRendererType
    {
        Rasterizer,
        PathTracer
    }
}
