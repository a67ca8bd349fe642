/*
 * Reads a device's running hours and lamp hours over RDM. Each property calls a private helper
 * that sends a get package through SendAndRecievePackage and returns the count from the reply.
 */
using RDMLib;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Each property read makes a fresh device query.
    /// </summary>
    internal class DeviceHours
    {
        private Device dev;

        public uint DeviceRunningHours
        {
            // Callers should compare the result with uint.MaxValue before treating it as hours.
            get { return GetDeviceHours(); }
        }
        public uint LampRunningHours
        {
            get { return GetLampHours(); }
        }

        public DeviceHours(Device dev) 
        {
            this.dev = dev;
        }

        private uint GetDeviceHours() 
        {
            GetDeviceHoursPackage p = new GetDeviceHoursPackage(dev.RDMDevice.UID);
            // The reply replaces the request variable, and it is null when no reply arrives.
            p = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetDeviceHoursPackage>(p, 200, 10);
            if (p == null) 
            {
                // uint.MaxValue means no reply, not an actual hour count.
                return uint.MaxValue;
            }
            return p.DeviceHours;
        }
        private uint GetLampHours() 
        {
            GetLampHoursPackage p = new GetLampHoursPackage(dev.RDMDevice.UID);
            p = RDMLib.RDMLib.Writer.SendAndRecievePackage<GetLampHoursPackage>(p, 200, 10);
            if (p == null) 
            {
                // Uses the same no-reply sentinel as the device-hours read.
                return uint.MaxValue;
            }
            return p.LampHours;
        }
    }
}
