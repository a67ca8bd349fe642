/*
 * Requests the LED engine refresh rate with an empty GET and decodes the reply as one big-endian
 * 16-bit frequency.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetInternalLedEngineRefreshRatePackage : ReceivedPackage
    {
        /// <summary>
        /// The whole payload is reversed, so the two-byte reply 0x03 0xE8 reads as 1000 on a
        /// little-endian host; with a longer payload, its last two bytes are the ones read.
        /// </summary>
        public UInt16 Frequency => BitConverter.ToUInt16(_mb.ParameterData.AsEnumerable().Reverse().ToArray(), 0);

        MessageDataBlock _mb = new MessageDataBlock() 
        { 
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND, 
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_LEDENGINE_REFRESH_RATE, 
            ParameterDataLength = 0 
        };

        public GetInternalLedEngineRefreshRatePackage(UInt64 destination) : base(destination) {}
        
        public GetInternalLedEngineRefreshRatePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
