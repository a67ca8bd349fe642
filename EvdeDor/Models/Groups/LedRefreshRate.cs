/*
 * Reads and sets a fixture's LED engine refresh rate. With UseCachedValue, the rate is read at
 * construction and after each set, and gets return that copy; otherwise each get asks the fixture.
 * Sets are sent without waiting for a reply.
 */
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;

namespace EvdeDor.Models.Groups
{
    public class LedRefreshRate
    {
        Device dev;
        /// <summary>
        /// Holds 0 until a read succeeds, since ushort fields start at zero.
        /// </summary>
        ushort _ledRefreshRate;
        bool UseCachedValue;

        public LedRefreshRate(Device dev, bool UseCachedValue = false)
        {
            this.dev = dev;
            this.UseCachedValue = UseCachedValue;
            if (UseCachedValue)
            {
                UpdateLedRefreshRate();
            }
        }

        public ushort Frequency
        {
            get
            {
                if (UseCachedValue)
                {
                    return _ledRefreshRate;
                }
                RDMLib.Packages.Get.GetInternalLedEngineRefreshRatePackage package = new RDMLib.Packages.Get.GetInternalLedEngineRefreshRatePackage(dev.RDMDevice.UID);
                package = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetInternalLedEngineRefreshRatePackage>(package, 200, 10);
                if (package == null)
                {
                    // 0xFFFF marks no reply in uncached mode; in cached mode a failed read shows
                    // as the last good rate, or 0.
                    return 0xFFFF;
                }
                return package.Frequency;
            }
            set
            {
                RDMLib.Packages.Set.SetInternalLedEngineRefreshRatePackage package =
                    new RDMLib.Packages.Set.SetInternalLedEngineRefreshRatePackage(dev.RDMDevice.UID, value);
                RDMLib.RDMLib.Writer.PushToQueue(package);

                // If the reread gets no answer, the cached rate stays as it was.
                if (UseCachedValue)
                {
                    UpdateLedRefreshRate();
                }
            }
        }

        void UpdateLedRefreshRate()
        {
            RDMLib.Packages.Get.GetInternalLedEngineRefreshRatePackage package = new RDMLib.Packages.Get.GetInternalLedEngineRefreshRatePackage(dev.RDMDevice.UID);
            package = RDMLib.RDMLib.Writer.SendAndRecievePackage<RDMLib.Packages.Get.GetInternalLedEngineRefreshRatePackage>(package, 200, 10);
            if (package == null)
            {
                return;
            }
            _ledRefreshRate = package.Frequency;
        }
    }
}
