/*
 * Builds a SET request that carries one calibration record for a pixel and a color, using the
 * NO_SAVE calibration PID; the copy constructor instead adopts the block of a received package.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetColorCalibrationDataPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA_NO_SAVE,
        };

        public SetColorCalibrationDataPackage(UInt64 destination, byte pixel, byte color, byte dataset, float X, float Y, float Z, byte temp) : base(destination)
        {
            _mb.ParameterData.Add(pixel);
            _mb.ParameterData.Add(color);
            _mb.ParameterData.Add(dataset);

            // Each float adds 4 bytes in host byte order, giving 3 + 12 + 1 = 16 bytes in all.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(X));
            _mb.ParameterData.AddRange(BitConverter.GetBytes(Y));
            _mb.ParameterData.AddRange(BitConverter.GetBytes(Z));
            _mb.ParameterData.Add(temp);

            // Computed after all appends, so the declared length matches the data written.
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
        }

        public SetColorCalibrationDataPackage(ReceivedPackage p) : base(p)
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
