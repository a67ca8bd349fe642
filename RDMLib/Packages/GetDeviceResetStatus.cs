/*
 * Requests a reset-status record and exposes the bytes that follow its leading count byte.
 */
using System;
using System.Linq;
using System.IO.Ports;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetDeviceResetStatus : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.ELVABEX_INTERNAL_DEVICE_RESET_STATUS, ParameterDataLength = 0 };

        public byte[] ResetBytes
        {
            get
            {
                // Byte 0 is a count, and the result holds ceil(count / 8) bytes copied from index
                // 1 onward. For example, a count of 10 gives 2 bytes, ParameterData[1] and [2],
                // and a count of 0 gives an empty array.
                byte[] b = new byte[(int)Math.Ceiling((double)(_mb.ParameterData[0] / 8f))];
                for (int i = 0; i < b.Count(); i++)
                {
                    b[i] = _mb.ParameterData[i + 1];
                }
                return b;
            }
        }

        internal override MessageDataBlock MessageDataBlock => _mb;

        public GetDeviceResetStatus(ulong destination) : base(destination)
        {
        }
        internal GetDeviceResetStatus(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }


    }
}
