/*
 * Reads and sets whether wireless DMX is enabled on a device over RDM. GetWirelessDMXStatus queues
 * a request and waits 500 ms for a reply of the same type from the device's UID, giving null if
 * none arrives. SetWirelessDMXStatus sends the new state and confirms it by reading it back,
 * trying up to five times.
 */
using RDMLib.Packages;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using static RDMLib.RDMLib;
using System;

namespace EvdeDor.Models.Groups
{
    class WirelessDMX
    {
        private Interfaces.IWirelessDMX dev;

        public WirelessDMX(Interfaces.IWirelessDMX dev)
        {
            this.dev = dev;
        }

        public bool? GetWirelessDMXStatus()
        {
            GetELVABEXEnabledWirelessDMXPackage request = new GetELVABEXEnabledWirelessDMXPackage(dev.Device.RDMDevice.UID);

            Writer.PushToQueue(request);

            var response = Reader.WaitForPackageOfTypeFrom<GetELVABEXEnabledWirelessDMXPackage>(dev.Device.RDMDevice.UID, TimeSpan.FromMilliseconds(500));

            if (response == null)
            {
                return null;
            }
            else
            {
                return response.Status;
            }
        }

        public bool SetWirelessDMXStatus(bool status)
        {
            for (int i = 0; i < 5; i++)
            {
                SetELVABEXEnableWirelessDMXPackage request = new SetELVABEXEnableWirelessDMXPackage(dev.Device.RDMDevice.UID, status);

                Writer.PushToQueue(request);

                var val = GetWirelessDMXStatus();

                // A null read counts as a failed try, so the worst case is five sends and about
                // 2.5 seconds of waiting.
                if(val != null && ((bool)val) == status)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
