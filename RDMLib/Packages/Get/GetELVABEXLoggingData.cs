/*
 * Requests one logging entry by its 16-bit index. The reply holds total samples in bytes 0 to 1
 * and the logging index in bytes 2 to 3, both read in host byte order, then sample hours in byte 4
 * and raw device-specific bytes from byte 5 on.
 */
using RDMLib.Models;
using static RDMLib.RDMEnums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetELVABEXLoggingData : ReceivedPackage
    {
        public ushort TotalSamples => BitConverter.ToUInt16(_mb.ParameterData.ToArray(), 0);
        public ushort LoggingIndex => BitConverter.ToUInt16(_mb.ParameterData.ToArray(), 2);
        public byte SampleHours => _mb.ParameterData[4];
        public byte[] DeviceSpecificData => _mb.ParameterData.Skip(5).ToArray(); 

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_LOGGING_DATA,
            ParameterDataLength = 2
        };

        public GetELVABEXLoggingData(ulong destination, ushort loggingIndex) : base(destination)
        {
            // Unlike the parameter-description request, the index is not reversed, so the host's
            // byte order goes on the wire. On a little-endian host, index 16 is sent as 10 00.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(loggingIndex));
        }

        internal GetELVABEXLoggingData(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
