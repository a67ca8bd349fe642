/*
 * Builds a SET request for the private maximum SMPS PID with a 16-bit wattage; the length of 2 is
 * fixed in the initializer.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Set
{
    public class SetMaxSMPSPrivatePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_MAX_SMPS_PRIVATE,
            ParameterDataLength = 2,
        };

        public SetMaxSMPSPrivatePackage(UInt64 destination, UInt16 MaxWatts) : base(destination)
        {
            // Reversed to high byte first on little-endian hosts: 1200 (0x04B0) becomes 0x04,
            // 0xB0.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(MaxWatts).Reverse());
        }

        public SetMaxSMPSPrivatePackage(ReceivedPackage p) : base(p)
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
