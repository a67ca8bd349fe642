/*
 * Requests calibration data for one pixel, color and dataset, then reads the reply as three floats
 * and a byte. The request constructor appends the three selector bytes to the template block. The
 * reply constructor discards that template and adopts the received block, which the getters then
 * parse.
 */
using System;
using System.Linq;

namespace RDMLib.Packages.Get
{
    public class GetColorCalibrationDataPackage : ReceivedPackage
    {
        /// <summary>
        /// X, Y and Z are read at offsets 0, 4 and 8 without reversal, so their bytes are taken in
        /// host order. The reply needs at least 13 bytes for Temp at offset 12 to be read.
        /// </summary>
        public float X => BitConverter.ToSingle(MessageDataBlock.ParameterData.ToArray(), 0);
        public float Y => BitConverter.ToSingle(MessageDataBlock.ParameterData.ToArray(), 4);
        public float Z => BitConverter.ToSingle(MessageDataBlock.ParameterData.ToArray(), 8);
        public byte Temp => MessageDataBlock.ParameterData[12];
        MessageDataBlock _mb = new MessageDataBlock() 
        { 
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND, 
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_COLOR_CALIBRATION_DATA_NO_SAVE
        };

        public GetColorCalibrationDataPackage(UInt64 destination, byte pixel, byte color, byte dataset) : base(destination)
        {
            _mb.ParameterData.Add(pixel);
            _mb.ParameterData.Add(color);
            _mb.ParameterData.Add(dataset);
            // The length comes from the list count, which is 3 here, so it always matches the
            // appended selectors.
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
        }

        internal GetColorCalibrationDataPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
