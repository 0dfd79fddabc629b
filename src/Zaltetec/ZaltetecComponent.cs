namespace Zaltetec
{
    //make first
    public class ZaltetecComponent
    {
    }
}
