/*
 * Lists LED calibration types and gets or saves the LED calibration, with each call returning a
 * bool.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;


namespace EvdeDor.Models.Interfaces
{
    public interface ILedCalibration
    {
        public Device Device { get; }
        public List<LedCalibrationTypes> LedCalibrationTypes { get; }

        public bool GetLedCalibration();

        public bool SaveLedCalibration();
    }
}
