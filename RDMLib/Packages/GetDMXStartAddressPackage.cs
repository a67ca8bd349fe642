using System;
using System.Linq;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class GetDMXStartAddressPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_DMX_START_ADDRESS };

        /// <summary>
        /// The address arrives big-endian in the first two bytes and is reversed, as the other
        /// readers do.
        /// </summary>
        public UInt16 Address => BitConverter.ToUInt16(_mb.ParameterData.Take(2).Reverse().ToArray(), 0);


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
