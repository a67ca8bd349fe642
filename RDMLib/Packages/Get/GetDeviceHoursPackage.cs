/*
 * Requests the device hours parameter and decodes the first four bytes of the reply as one
 * big-endian unsigned count.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetDeviceHoursPackage : ReceivedPackage
    {
        /// <summary>
        /// Take(4) ignores trailing bytes; after reversing, 0x00 0x00 0x01 0xF4 reads as 500 on a
        /// little-endian host.
        /// </summary>
        public UInt32 DeviceHours => BitConverter.ToUInt32(_mb.ParameterData.Take(4).Reverse().ToArray(), 0);
        
        MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND, ParameterID = RDMEnums.RDM_PID.E120_DEVICE_HOURS};
        
        public GetDeviceHoursPackage(UInt64 destination) : base(destination) { }
        
        internal GetDeviceHoursPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
