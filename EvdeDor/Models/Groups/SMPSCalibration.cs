/*
 * Starts and reads an SMPS calibration on the parent device over RDM. StartCalibration queues a
 * set package and returns without waiting. GetCalibration sends a get request and returns the
 * reply's SMPSValue.
 */
using RDMLib.Packages;
using RDMLib.Packages.Set;
using static RDMLib.RDMLib;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models.Groups
{
    public class SMPSCalibration : IGetSetCalibration
    {
        private Device parent;

        public string CalibrationName { get; set; }

        public void StartCalibration()
        {
            SetSMPSCalibrationPackage calibrationPackage = new SetSMPSCalibrationPackage(parent.RDMDevice.UID);

            Writer.PushToQueue(calibrationPackage);
        }

        public object GetCalibration()
        {
            var request = new RDMLib.Packages.GetSMPSCalibrationPackage(parent.RDMDevice.UID);
            // Passes 200 and 10 to SendAndRecievePackage; returns null when no reply arrives.
            return Writer.SendAndRecievePackage<RDMLib.Packages.GetSMPSCalibrationPackage>(request, 200, 10)?.SMPSValue;
        }
        public SMPSCalibration(Device dev) : base()
        {
            this.parent = dev;
            // Fixed here, but callers can replace it through the public setter.
            this.CalibrationName = "SMPS Calibration";
        }
    }
}
