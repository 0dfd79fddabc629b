/*
 * Static fields shared across the program for the application and the resource manager; both are
 * null until something assigns them.
 */
using MessagePack;
using Engine;

namespace Zaltetec
{
    public static class ZaltetecGlobal
    {
        public static ZaltetecApplication GlobalApplication;
        public static ZaltetecResourceManager GlobalResourceManager;
    }
}
