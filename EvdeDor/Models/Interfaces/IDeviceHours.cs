using System;

namespace EvdeDor.Models.Interfaces
{
    /// <summary>
    /// Only present on Ultra ATERA
    /// </summary>
    public interface IDeviceHours
    {
        /// <summary>
        /// Both counters are unsigned 32-bit whole hours, so they are never negative.
        /// </summary>
        public Device Device { get; }
        /// <summary>
        /// The number of hours the device has been powered up
        /// </summary>

        public UInt32 DeviceHours { get; }
        /// <summary>
        /// The number of hours the lamp has been powered up
        /// </summary>
        public UInt32 LampHours { get; }

    }
}
