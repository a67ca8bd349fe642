/*
 * Builds a SET request for the fixture type override PID that carries one byte.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetFixtureTypePackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_OVERRIDE_FIXTURETYPE,
        };

        public SetFixtureTypePackage(UInt64 destination, byte address) : base(destination)
        {
            // Widening to short and taking index 0 of the host-order bytes yields the low byte on
            // little-endian hosts, which for a byte input is the value itself: 7 gives 0x07.
            _mb.ParameterData.Add(BitConverter.GetBytes((short)address)[0]);
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
        }

        public SetFixtureTypePackage(ReceivedPackage p) : base(p)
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
