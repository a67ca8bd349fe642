using static RDMLib.RDMLib;
using RDMLib;
using RDMLib.Packages.Get;
using RDMLib.Packages.Set;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Class for controlling the fan calibration of a device
    /// </summary>
    public class FanCalibration : IGetSetCalibration
    {
        /// <summary>
        /// The name is fixed to the same label by the constructor.
        /// </summary>
        private string _name;

        /// <summary>
        /// Returns the fan calibration type name
        /// </summary>
        public string CalibrationName { get { return _name; } set { _name = value; } }

        private Device dev;

        public FanCalibration(Device dev)
        {
            this.CalibrationName = "Fan Calibration";
            this.dev = dev;
        }

        /// <summary>
        /// Queries the latest fan calibration values from the device.
        /// </summary>
        public object GetCalibration()
        {
            GetFanCalibrationPackage p = new GetFanCalibrationPackage(dev.RDMDevice.UID);
            // Returns null when no reply arrives; otherwise it returns the device's fan values as
            // an object.
            GetFanCalibrationPackage res = Writer.SendAndRecievePackage<GetFanCalibrationPackage>(p, 200, 10);
            if (res == null)
            {
                return null;
            }
            else
            {
                return res.FanCalibrationValues;
            }
        }
        /// <summary>
        /// Starts the fan calibration on the device.
        /// The proccess should runs for max 6 min if enabled on the hardware.
        /// </summary>
        public void StartCalibration()
        {
            // The start command is only queued; the caller polls GetCalibration for results.
            SetFanCalibrationPackage p = new SetFanCalibrationPackage(dev.RDMDevice.UID);
            Writer.PushToQueue(p);
        }
    }
}
