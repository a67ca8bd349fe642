/*
 * Static facade that forwards DMX enable, RDM priority, clearing all DMX channels and start/stop
 * straight to RDMLib's static members, adding no state or checks of its own.
 */
namespace EvdeDor
{
    public static class EvdeDor
    {
        public static bool EnableDMX
        {
            get => RDMLib.RDMLib.EnableDMX;
            set => RDMLib.RDMLib.EnableDMX = value;
        }

        public static bool PrioritiseRDM
        {
            get => RDMLib.RDMLib.Writer.PrioritiseRDM;
            set => RDMLib.RDMLib.Writer.PrioritiseRDM = value;
        }

        public static void ClearAllDMX()
        {
            RDMLib.RDMLib.ClearAllDMXChannels();
        }

        public static void Start()
        {
            RDMLib.RDMLib.Start();
        }

        public static void Stop()
        {
            RDMLib.RDMLib.Stop();
        }
    }
}
