/*
 * Builds a discovery request that asks devices whose 48-bit UIDs fall between a lower and an upper
 * bound to answer. It is addressed to the broadcast UID 0xFFFFFFFFFFFF, keeps the bounds as 64-bit
 * fields, and packs them into parameter data only when the message block is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class DiscoveryPackage : RDMPackage
    {

        private UInt64 _lowerBound;
        private UInt64 _upperBound = 0xFFFFFFFFFFFF;

        /// <summary>
        /// The arguments come upper bound first, but the payload puts the lower bound first.
        /// </summary>
        public DiscoveryPackage(UInt64 UpperBound, UInt64 LowerBound) : base(0xFFFFFFFFFFFF)
        {
            _upperBound = UpperBound;
            _lowerBound = LowerBound;
        }

        /// <summary>
        /// A new block is built on each read. The payload is generated twice, once for its length
        /// and once for its bytes, so the length is 12.
        /// </summary>
        internal override MessageDataBlock MessageDataBlock => new MessageDataBlock { CommandClass = RDM_CommandClass.DISCOVERY_COMMAND, ParameterID = RDM_PID.E120_DISC_UNIQUE_BRANCH, ParameterDataLength=(byte)CreateParameterData().Count(),ParameterData = CreateParameterData() };

        private List<byte> CreateParameterData()
        {
            // Each bound becomes six bytes, most significant first, and bits above 48 are dropped.
            // For example, a lower bound of 0x000000000123 gives 00 00 00 00 01 23.
            return new List<byte> { (byte)(_lowerBound >> 40),
                                    (byte)(_lowerBound >> 32),
                                    (byte)(_lowerBound >> 24),
                                    (byte)(_lowerBound >> 16),
                                    (byte)(_lowerBound >> 8),
                                    (byte)(_lowerBound),
                                    (byte)(_upperBound >> 40),
                                    (byte)(_upperBound >> 32),
                                    (byte)(_upperBound >> 24),
                                    (byte)(_upperBound >> 16),
                                    (byte)(_upperBound >> 8),
                                    (byte)(_upperBound)
            };
        }
    }
}
