/*
 * Requests lamp hours and decodes the first four reply bytes as one big-endian unsigned count.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetLampHoursPackage : ReceivedPackage
    {
        /// <summary>
        /// Bytes beyond the first four are ignored; 0x00 0x01 0x00 0x00 reads as 65536 on a
        /// little-endian host.
        /// </summary>
        public UInt32 LampHours => BitConverter.ToUInt32(_mb.ParameterData.Take(4).Reverse().ToArray(), 0);
        
        MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND, ParameterID = RDMEnums.RDM_PID.E120_LAMP_HOURS};
        public GetLampHoursPackage(UInt64 destination) : base(destination) { }
        
        internal GetLampHoursPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
