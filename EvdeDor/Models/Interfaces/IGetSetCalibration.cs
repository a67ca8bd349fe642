/*
 * Starts a calibration, returns its result as an object, and holds its name.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IGetSetCalibration
    {
        public void StartCalibration();

        public object GetCalibration();
        public string CalibrationName { get; set; }

    }
}
