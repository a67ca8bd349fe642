/*
 * Requests the list of parameter IDs a device supports and decodes a reply's payload as a sequence
 * of big-endian 16-bit IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetSupportedParametersPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_SUPPORTED_PARAMETERS };

        public GetSupportedParametersPackage(ulong destination) : base(destination)
        {
        }

        public List<UInt16> SupportedPIDS
        {
            get
            {
                List<UInt16> supportedPids = new List<UInt16>();
                // Counts pairs from ParameterDataLength, so an odd trailing byte is skipped. For
                // example, payload 00 01 00 60 gives 0x0001 and 0x0060, and a length of 0 gives an
                // empty list.
                for (int i = 0; i < _mb.ParameterDataLength / 2; i++)
                {
                    supportedPids.Add(BitConverter.ToUInt16(_mb.ParameterData.Skip(i * 2).Take(2).Reverse().ToArray(), 0));
                }
                return supportedPids;
            }
        }

        internal GetSupportedParametersPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
