/*
 * Requests the device's internal counters with no parameter data. The reply is split into 32-bit
 * counters read in host byte order.
 */
using static RDMLib.RDMEnums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetInternalDeviceCountersPackage : ReceivedPackage
    {
        public List<uint> Counters
        {
            get
            {
                List<uint> toRet = new List<uint>();

                // The count is the whole number of 4-byte groups, so trailing bytes are ignored.
                // For example, 10 bytes yield two counters. The list and its array are rebuilt on
                // every access.
                for (int i = 0; i < _mb.ParameterData.Count / 4; i++)
                {
                    toRet.Add(BitConverter.ToUInt32(_mb.ParameterData.ToArray(), i * 4));
                }

                return toRet;
            }
        }

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_INTERNAL_DEVICE_COUNTERS
        };

        public GetInternalDeviceCountersPackage(ulong destination) : base(destination)
        {
            // A fresh empty list and a length of zero make the outgoing request carry no parameter
            // data.
            _mb.ParameterData = new List<byte>();
            _mb.ParameterDataLength = 0;
        }

        public GetInternalDeviceCountersPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }
        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
