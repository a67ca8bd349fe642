/*
 * Builds a SET request that carries a new DMX start address as two bytes, most significant first.
 */
using System;
using System.Linq;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class SetDMXStartAddress : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.SET_COMMAND, ParameterID = RDM_PID.E120_DMX_START_ADDRESS };

        public SetDMXStartAddress(ulong destination, UInt16 address) : base(destination)
        {
            // On a little-endian host, index 1 of GetBytes is the high byte, so address 513
            // (0x0201) is sent as 02 01.
            this._mb.ParameterData.Add(BitConverter.GetBytes(address)[1]);
            this._mb.ParameterData.Add(BitConverter.GetBytes(address)[0]);
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count();
        }
        public SetDMXStartAddress(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
