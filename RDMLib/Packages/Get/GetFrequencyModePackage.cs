/*
 * Queries the frequency mode with an empty GET and returns the first byte of the reply as the mode
 * code.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetFrequencyModePackage : ReceivedPackage
    {
        public byte FrequencyMode => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_FREQ_MODE,
            ParameterDataLength = 00
        };

        public GetFrequencyModePackage(UInt64 destination) : base(destination) { }
        
        /// <summary>
        /// Replaces the request template with the received block. FrequencyMode reads byte 0, so
        /// the reply must carry at least one byte.
        /// </summary>
        public GetFrequencyModePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
