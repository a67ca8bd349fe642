using System;
using System.Collections.Generic;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Class that represents a led calibration target for a device.
    /// Contains name, type and targets on device.
    /// </summary>
    public class LedCalibrationTypes
    {
        /// <summary>
        /// The index representing this calibration type.
        /// </summary>
        public byte Type { get; set; }
        /// <summary>
        /// The name of this calibration type.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// List of pixels associated with the calibration minimum type.
        /// </summary>
        public List<LedCalibrationPixel> Pixels { get; set; }
    }

    /// <summary>
    /// Class that holds data for a specific pixel for led calibration.
    /// </summary>
    public class LedCalibrationPixel
    {
        /// <summary>
        /// Index of the pixel in the device. This is an index so 0 is the first pixel.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// The name of the pixel.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// The value of the pixel. In the case of the theatre this is 16-bit.
        /// </summary>
        public ushort Value { get; set; }
    }
}
