/*
 * Requests a maximum power value and reads the reply as one big-endian 16-bit number, returned as
 * MaxWatts.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetMaxSMPSPrivatePackage : ReceivedPackage
    {
        /// <summary>
        /// Reversing the payload makes the two-byte reply 0x01 0xF4 read as 500 on a little-endian
        /// host.
        /// </summary>
        public UInt16 MaxWatts => BitConverter.ToUInt16(_mb.ParameterData.AsEnumerable().Reverse().ToArray(), 0);

        MessageDataBlock _mb = new MessageDataBlock() 
        { 
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND, 
            ParameterID = RDMEnums.RDM_PID.ELVABEX_MAX_SMPS_PRIVATE, 
            ParameterDataLength = 0 
        };

        public GetMaxSMPSPrivatePackage(UInt64 destination) : base(destination){}
        
        /// <summary>
        /// Adopts the received block in place of the empty template.
        /// </summary>
        public GetMaxSMPSPrivatePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
