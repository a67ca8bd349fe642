/*
 * Reads and sets a fixture's fan mode as a byte and maps it to one of the device's FanModes
 * entries. The first successful read is cached. The setter sends the new value, updates the cache
 * without reading it back and raises FanModeUpdated.
 */
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Interfaces;
using System;
using System.Linq;

namespace EvdeDor.Models.Groups
{
    class FanMode
    {
        IFanMode dev;
        byte? currentValue = null;


        public event Action FanModeUpdated;

        public FanModeElement FanModeValue
        {
            get
            {
                if (currentValue == null)
                {
                    GetFanModePackage request = new GetFanModePackage(dev.Device.RDMDevice.UID);
                    RDMLib.RDMLib.Writer.PushToQueue(request);
                    GetFanModePackage resp = null;
                    // One request is sent, then up to ten waits of 200 ms each for its reply; if
                    // none comes, the cache stays null and the next get asks again.
                    for (int i = 0; resp == null && i < 10; i++)
                    {
                        resp = RDMLib.RDMLib.Reader.WaitForPackageOfTypeFrom<GetFanModePackage>(dev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(200));
                    }
                    currentValue = resp?.FanMode;
                }

                if (currentValue == null)
                {
                    return null;
                }

                // First throws if the fixture reports a value that has no matching entry in
                // FanModes.
                return dev.FanModes.Where(o => o.Value == currentValue).First();
            }
            set
            {
                SetFanModePackage package = new SetFanModePackage(dev.Device.RDMDevice.UID, value.Value);
                RDMLib.RDMLib.Writer.PushToQueue(package);
                currentValue = value.Value;
                FanModeUpdated?.Invoke();
            }
        }


        public FanMode(IFanMode dev)
        {
            this.dev = dev;
        }
    }
}
