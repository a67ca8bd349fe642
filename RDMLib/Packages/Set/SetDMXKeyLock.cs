/*
 * Builds a SET request for the DMX key lock PID with a one-byte state.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetDMXKeyLock : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMX_KEY_LOCK
        };

        public SetDMXKeyLock(UInt64 destination, bool state) : base(destination)
        {
            _mb.ParameterDataLength = 1;
            // true maps to 0x01 and false to 0x02, not 0x00, so the off value differs from
            // packages that send booleans as 0 or 1.
            _mb.ParameterData.Add((byte)(state ? 0x01 : 0x02));
        }

        public SetDMXKeyLock(ReceivedPackage p) : base(p)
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
