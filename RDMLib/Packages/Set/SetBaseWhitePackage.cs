/*
 * Builds a SET request for the base white PID with one 16-bit value; the length of 2 is fixed in
 * the field initializer.
 */
using System;
using System.Linq;
namespace RDMLib.Packages.Set
{
    public class SetBaseWhitePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_BASE_WHITE,
            ParameterDataLength = 2,

        };

        public SetBaseWhitePackage(UInt64 destination, UInt16 CTCValue) : base(destination)
        {
            // Reversing the host-order bytes gives high byte first on little-endian hosts: 6500
            // (0x1964) becomes 0x19, 0x64.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(CTCValue).Reverse());
        }

        public SetBaseWhitePackage(ReceivedPackage p) : base(p)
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
