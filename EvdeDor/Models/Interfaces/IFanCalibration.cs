/*
 * Exposes a single FanCalibration object for a device's fan calibration.
 */
using EvdeDor.Models.Groups;

namespace EvdeDor.Models.Interfaces
{
    public interface IFanCalibration
    {
        public FanCalibration FanCalibrationObj { get; }

    }
}
