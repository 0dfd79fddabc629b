namespace Zaltetec
{
    /// <summary>
    /// The shape a collision component stores as an int in its native block.
    /// </summary>
    public enum ZaltetecCollisionShape
    {
        Box,
        Sphere
    }
}
