/*
 * Sends a GET for the fan mode and returns the first byte of the received reply as a raw mode
 * code.
 */
using System;

namespace RDMLib.Packages.Get
{
    public class GetFanModePackage : ReceivedPackage
    {
        public byte FanMode => _mb.ParameterData[0];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_FAN_MODE
        };

        public GetFanModePackage(UInt64 destination) : base(destination) { }
        
        /// <summary>
        /// Adopts the reply's block in place of the template; FanMode needs at least one byte in
        /// it.
        /// </summary>
        internal GetFanModePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
