/*
 * Requests the fan calibration values and returns the whole reply payload decoded as text.
 */
using System;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetFanCalibrationPackage : ReceivedPackage
    {
        /// <summary>
        /// Encoding.Default depends on the platform: it is UTF-8 on .NET Core and later and the
        /// system ANSI code page on .NET Framework, so non-ASCII bytes can decode differently. An
        /// empty payload gives an empty string.
        /// </summary>
        public string FanCalibrationValues => Encoding.Default.GetString(_mb.ParameterData.ToArray());

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_FAN_CALIBRATION
        };

        public GetFanCalibrationPackage(UInt64 destination) : base(destination) { }
        
        internal GetFanCalibrationPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
