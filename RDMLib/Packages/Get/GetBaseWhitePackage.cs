/*
 * Builds a GET request for the base-white parameter with an empty payload, or wraps a received
 * reply and decodes its data as one big-endian 16-bit value.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetBaseWhitePackage : ReceivedPackage
    {
        /// <summary>
        /// The payload is reversed before conversion, so on a little-endian host the reply 0x01
        /// 0x2C reads as 300.
        /// </summary>
        public UInt16 BaseWhiteValue => BitConverter.ToUInt16(_mb.ParameterData.AsEnumerable().Reverse().ToArray(), 0);

        MessageDataBlock _mb = new MessageDataBlock() 
        { 
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND, 
            ParameterID = RDMEnums.RDM_PID.ELVABEX_BASE_WHITE, 
            ParameterDataLength = 0 
        };

        public GetBaseWhitePackage(UInt64 destination) : base(destination) {}
        
        public GetBaseWhitePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
