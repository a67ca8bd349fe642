/*
 * Builds a SET request for the fan calibration PID that carries no parameter data.
 */
using System;

namespace RDMLib.Packages.Set
{
    public class SetFanCalibrationPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_FAN_CALIBRATION,
            ParameterDataLength = 0
        };

        /// <summary>
        /// Nothing is added, which matches the explicit zero length, so the checksum follows the
        /// PDL byte directly.
        /// </summary>
        public SetFanCalibrationPackage(UInt64 destination) : base(destination)
        {

        }

        public SetFanCalibrationPackage(ReceivedPackage p) : base(p)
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
