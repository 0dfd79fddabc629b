/*
 * An empty public class with no fields, methods or state.
 */
namespace Zaltetec
{
    public class ZaltetecComponent
    {
    }
}
