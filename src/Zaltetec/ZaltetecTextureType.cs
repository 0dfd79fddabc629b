namespace Zaltetec
{
    /// <summary>
    /// Same numeric members as Engine.TextureType, since the wrappers cast between the two by value.
    /// </summary>
    public enum ZaltetecTextureType
    {
        Texture2D,
        Texture3D,
        Cubemap
    }
}
