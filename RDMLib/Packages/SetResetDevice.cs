/*
 * Builds a SET reset request whose payload is a single 0xFF byte. It is addressed to one device
 * or, with no argument, to the broadcast UID 0xFFFFFFFFFFFF.
 */
using System.Collections.Generic;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class SetResetDevice : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.SET_COMMAND, ParameterID = RDM_PID.E120_RESET_DEVICE, ParameterDataLength = 1, ParameterData = new List<byte>() { 0xFF } };

        public SetResetDevice(ulong destination) : base(destination)
        {
        }
        public SetResetDevice() : base(0xFFFFFFFFFFFF)
        {

        }
        /// <summary>
        /// Adopting a reply's block replaces the fixed 0xFF payload.
        /// </summary>
        public SetResetDevice(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
