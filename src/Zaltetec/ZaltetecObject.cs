namespace Zaltetec
{
    //make first
    public class ZaltetecObject
    {
    }
}
