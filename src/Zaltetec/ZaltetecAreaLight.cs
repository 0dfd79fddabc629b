using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    //make first
    public class ZaltetecAreaLight
    {
        //make first
        [IgnoreMember] internal unsafe Engine.AreaLight* arealight;
        /// <summary>
        /// Virtual so subclasses can keep their own typed pointer in step when the base pointer is
        /// replaced.
        /// </summary>
        internal virtual unsafe void SetInternal(Engine.AreaLight* arealight)
        {
            this.arealight = arealight;
        }

        internal unsafe Engine.AreaLight* GetInternal()
        {
            return arealight;
        }

        //make second

        //make third
        internal unsafe ZaltetecAreaLight(Engine.AreaLight* input)
        {
            // Adopts an existing native light without taking ownership; the caller keeps it alive
            // for this wrapper's lifetime.
            SetInternal(input);
        }

        //make eighth
    }
}
