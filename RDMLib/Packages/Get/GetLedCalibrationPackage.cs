/*
 * Requests calibration levels for one LED type. The reply is decoded as a type byte, a count byte
 * and that many 16-bit values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetLedCalibrationPackage : ReceivedPackage
    {
        public byte LedType => _mb.ParameterData[0];
        public byte NumberOfValues => _mb.ParameterData[1];
        /// <summary>
        /// A new list is built on each read, so every access to Values repeats the whole parse.
        /// </summary>
        public List<UInt16> Values 
        {
            get
            {
                List<UInt16> _values = new List<UInt16>();
                // The loop bound comes from byte 1, so the reply must hold 2 + 2 × count bytes;
                // with a count of 3, values are read at offsets 2, 4 and 6.
                for(int c = 0; c < NumberOfValues;c++)
                {
                    // Each value is converted in host order without reversal, so on a
                    // little-endian host 0xE8 0x03 reads as 1000.
                    _values.Add(BitConverter.ToUInt16(_mb.ParameterData.ToArray(), 2 + (c * 2)));
                }
                return _values;
            }
        }

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_CALIBRATION_LEVELS,
            ParameterDataLength = 1
        };

        /// <summary>
        /// The type byte is the single request byte that the template's length of 1 declares.
        /// </summary>
        public GetLedCalibrationPackage(ulong destination, byte type) : base(destination) { _mb.ParameterData.Add(type); }
        
        internal GetLedCalibrationPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
