/*
 * Reads and writes per-pixel color calibration: a data set is fetched for one of the listed
 * pixels, applied with SetColorCalibration, and stored through a separate StoreColorCalibration
 * call.
 */
using EvdeDor.Models.Groups;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    public interface IColorCalibration
    {
        public Device Device {get; }
        public List<ColorCalibrationPixel> ColorCalibrationPixels { get; }
        public ColorCalibrationDataSet GetColorCalibrationForPixel(ColorCalibrationPixel pix);

        public void SetColorCalibration(ColorCalibrationDataSet dataset);

        public void StoreColorCalibration();
       

    }
}
