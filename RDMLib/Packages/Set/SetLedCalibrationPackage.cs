/*
 * Builds a SET request for the calibration levels PID from a type byte and a list of 16-bit
 * levels.
 */
using System;
using System.Collections.Generic;
namespace RDMLib.Packages.Set
{
    public class SetLedCalibrationPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_CALIBRATION_LEVELS
        };

        public SetLedCalibrationPackage(ulong destination, byte type, List<UInt16> values) : base(destination)
        {
            // Two header bytes plus two per value: 3 values give 8. A null list throws here, and
            // counts above 255 wrap in the byte casts.
            _mb.ParameterDataLength = (byte)(2 + (2 * values.Count));

            _mb.ParameterData.Add(type);
            _mb.ParameterData.Add((byte)values.Count);
            foreach (UInt16 v in values)
            {
                // Each level is in host byte order, so it is low byte first on little-endian
                // hosts.
                _mb.ParameterData.AddRange(BitConverter.GetBytes(v));
            }
        }

        public SetLedCalibrationPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        

        internal override MessageDataBlock MessageDataBlock
        {
            get
            {
                return _mb;
            }
        }
    }
}
