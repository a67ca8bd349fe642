using System;
using System.Linq;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class GetDMXStartAddressPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_DMX_START_ADDRESS };

        /// <summary>
        /// Unlike the other readers, the bytes are not reversed, so the address is read
        /// little-endian from the first two bytes.
        /// </summary>
        public UInt16 Address => BitConverter.ToUInt16(_mb.ParameterData.ToArray(), 0);


        internal override MessageDataBlock MessageDataBlock => _mb;

        internal GetDMXStartAddressPackage(ulong destination) : base(destination)
        {
        }
        internal GetDMXStartAddressPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }
    }
}
