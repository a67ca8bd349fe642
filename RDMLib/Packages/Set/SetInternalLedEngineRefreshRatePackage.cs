/*
 * Builds a SET request for the LED engine refresh rate PID with a 16-bit rate; the length of 2 is
 * fixed in the initializer.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Set
{
    public class SetInternalLedEngineRefreshRatePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_LEDENGINE_REFRESH_RATE,
            ParameterDataLength = 2,

        };

        public SetInternalLedEngineRefreshRatePackage(UInt64 destination, UInt16 RefreshRate) : base(destination)
        {
            // Reversing the host-order bytes sends high byte first on little-endian hosts: 1000
            // (0x03E8) becomes 0x03, 0xE8.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(RefreshRate).Reverse());
        }

        public SetInternalLedEngineRefreshRatePackage(ReceivedPackage p) : base(p)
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
