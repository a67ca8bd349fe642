/*
 * Requests a calibration value and reads it from a reply's payload.
 */
using System;
using System.Linq;
using System.IO.Ports;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetSMPSCalibrationPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.MAX_SMPS, ParameterDataLength = 0 };
        
        public UInt16 SMPSValue
        {
            get
            {
                // Falls back to 1 whenever ParameterDataLength is below 4. This includes the
                // request itself, whose length is 0.
                if(_mb.ParameterDataLength < 4)
                {
                    return 1;
                }
                // Bytes 2 and 3 hold the value big-endian, and bytes 0 and 1 are not read here.
                // For example, bytes 03 E8 give 1000.
                return BitConverter.ToUInt16(_mb.ParameterData.Skip(2).Take(2).Reverse().ToArray(), 0);
            }
        }

        public GetSMPSCalibrationPackage(ulong destination) : base(destination)
        {
        }
        internal GetSMPSCalibrationPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
