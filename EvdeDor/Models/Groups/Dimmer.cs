using EvdeDor.Models.Interfaces;
using ELVABEXModels.Extensions;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Represents a group of devices that has an intensity/Dimmer functionality.
    /// </summary>
    internal class Dimmer
    {
        private IDimmer device;

        public Dimmer(IDimmer dev)
        {
            device = dev;
        }

        /// <summary>
        /// Sets or reads the dimmer value as a percentage.
        /// </summary>
        public double Intensity
        {
            get
            {
                // Maps raw 0-255 to a percentage, where 128 reads as about 50.2.
                return ExtensionMap.Map(device.Device.GetChannel(device.IntensityChannel), 0x0, 0xFF, 0, 100.0);
            }
            set
            {
                // Truncation means 50 percent writes 127, and values above 100 overflow the byte
                // cast.
                byte res = (byte)ExtensionMap.Map(value, 0, 100.0, 0x0, 0xFF);
                device.Device.SetChannel(device.IntensityChannel, res);
            }
        }
    }
}
