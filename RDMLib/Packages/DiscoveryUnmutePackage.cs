/*
 * Describes an RDM discovery-class DISC_UN_MUTE request with no parameter data, addressed either
 * to one UID or, by default, to every device.
 */
using System;
using System.Collections.Generic;

namespace RDMLib.Packages
{
    class DiscoveryUnmutePackage : RDMPackage
    {
        /// <summary>
        /// 0xFFFFFFFFFFFF is the all-ones 48-bit UID that E1.20 treats as broadcast to all devices.
        /// </summary>
        internal DiscoveryUnmutePackage() : base(0xFFFFFFFFFFFFUL) { }

        internal DiscoveryUnmutePackage(UInt64 destination) : base(destination) { }

        internal override MessageDataBlock MessageDataBlock
        {
            get
            {
                // A new block is built on every read of the property.
                MessageDataBlock block = new MessageDataBlock();
                block.CommandClass = RDMEnums.RDM_CommandClass.DISCOVERY_COMMAND;
                block.ParameterID = RDMEnums.RDM_PID.E120_DISC_UN_MUTE;
                block.ParameterDataLength = 0x00;
                block.ParameterData = new List<byte>();
                return block;
            }
        }

    }
}
