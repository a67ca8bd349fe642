using Newtonsoft.Json;
using RDMLib;
using EvdeDor.Models.Interfaces;
using ELVABEXModels.Extensions;
using System;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Class that represents a group of controlable parameters that the barndoor blades consist of.
    /// </summary>
    public class Barndoor
    {
        /// <summary>
        /// The DMX slot/channel the blades react to.
        /// </summary>
        public ushort Channel { get; set; }
        /// <summary>
        /// The label of the blades.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Null when the group is built without a device, which switches the properties below to
        /// cached or default values.
        /// </summary>
        [JsonIgnore]
        private IBarndoor dev;

        /// <summary>
        /// Constructor for the barndoor group. Maps the ijected device to a local variable.
        /// </summary>
        /// <param name="dev">Interface variable representing a device with a barndoor group.</param>
        public Barndoor(IBarndoor dev)
        {
            this.dev = dev;
        }

        /// <summary>
        /// Used for caching the barndoor value if connection with the device is not currently present.
        /// </summary>
        public double CachedBlade;
        /// <summary>
        /// The value of the blade group. Raw channel value 0-255
        /// </summary>
        public double BladeValue
        {
            get 
            {
                // With no device the blade value lives only in CachedBlade and is never sent to
                // the fixture.
                if (dev == null) 
                {
                    return this.CachedBlade;
                }
                    return dev.Device.GetChannel(this.Channel); 
            }
            set 
            {
                if (dev == null)
                {
                    this.CachedBlade = value;
                    return;
                }
                // The cast truncates toward zero, so 200.9 is written as 200; values outside 0-255
                // are not clamped before the cast.
                dev.Device.SetChannel(this.Channel, (byte)value); 
            }
        }

        /// <summary>
        /// The value of the blade group rotation, mapped between the minimum and the maximum
        /// of the rotation range.
        /// </summary>
        public double BarndoorRotation
        {
            get
            {
                if (dev == null)
                {
                    // Without a device the rotation always reads 0 and writes are dropped.
                    return 0;
                }
                // Maps the raw 0-255 channel onto the device's rotation range, for example 128 on
                // a range of -45 to 45 gives about 0.18.
                return ExtensionMap.Map(dev.Device.GetChannel(dev.BarndoorRotationChannel), 0.0, 255.0, dev.BarndoorRotationRange[0], dev.BarndoorRotationRange[1]);
            }
            set
            {
                if (dev != null)
                {
                    // Inverse of the getter mapping; rounding rather than truncating keeps a
                    // read-back value close to what was written.
                    double tmp = ExtensionMap.Map(value, dev.BarndoorRotationRange[0], dev.BarndoorRotationRange[1], 0, 255);
                    dev.Device.SetChannel(dev.BarndoorRotationChannel, (byte)Math.Round(tmp));
                }
            }
        }

        /// <summary>
        /// Fully open is the raw maximum 255 and closed is 0, through BladeValue, so both only
        /// touch the cache when there is no device.
        /// </summary>
        public void OpenBarndoor()
        {
            BladeValue = 255;
        }
        public void CloseBarndoor()
        {
            BladeValue = 0;
        }
    }
}
