/*
 * Builds a SET request for the fan mode PID with a single mode byte chosen by the caller.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetFanModePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_FAN_MODE
        };

        public SetFanModePackage(UInt64 destination, byte value) : base(destination)
        {
            // The length and the data are set together: one byte, passed through without a range
            // check.
            _mb.ParameterDataLength = 1;
            _mb.ParameterData.Add(value);
        }

        public SetFanModePackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        

        internal override MessageDataBlock MessageDataBlock
        {
            get
            {
                return _mb;
            }
        }
    }
}
