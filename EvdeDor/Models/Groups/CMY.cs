using EvdeDor.Models.Interfaces;
using ELVABEXModels.Extensions;

namespace EvdeDor.Models.Groups
{
    /// <summary>
    /// Represents a group of devices that have have CYM functionality.
    /// With 3 paramters that represents the different color.
    /// </summary>
    public class CMY
    {
        /// <summary>
        /// Each colour setter scales 0-100 into the device's own range, and each getter scales
        /// that range back to 0-100.
        /// </summary>
        ICMY iDevice;

        /// <summary>
        /// Constructor that sets up the ICMY variable.
        /// </summary>
        /// <param name="dev">Instance of an object that implementes the ICMY Interface.</param>
        public CMY(ICMY dev)
        {
            iDevice = dev;
        }

        /// <summary>
        /// The Cyan value, as a percentage between 0-100.
        /// </summary>
        public float Cyan
        {
            get
            {
                return ExtensionMap.Map(iDevice.Device.GetChannel(iDevice.CyanChannel), iDevice.CyanRange[0], iDevice.CyanRange[1], 0, 100);
            }
            set
            {
                // The cast truncates, so with range 0-255 setting 50 writes 127, which reads back
                // as about 49.8.
                iDevice.Device.SetChannel(iDevice.CyanChannel, (byte)ExtensionMap.Map(value, 0, 100, iDevice.CyanRange[0], iDevice.CyanRange[1]));
            }
        }
        /// <summary>
        /// The Magenta value, as a percentage between 0-100.
        /// </summary>
        public float Magenta
        {
            get
            {
                return ExtensionMap.Map(iDevice.Device.GetChannel(iDevice.MagentaChannel), iDevice.MagentaRange[0], iDevice.MagentaRange[1], 0, 100);
            }
            set
            {
                iDevice.Device.SetChannel(iDevice.MagentaChannel, (byte)ExtensionMap.Map(value, 0, 100, iDevice.MagentaRange[0], iDevice.MagentaRange[1]));
            }
        }
        /// <summary>
        /// The Yellow value, as a percentage between 0-100.
        /// </summary>
        public float Yellow
        {
            get
            {
                return ExtensionMap.Map(iDevice.Device.GetChannel(iDevice.YellowChannel), iDevice.YellowRange[0], iDevice.YellowRange[1], 0, 100);
            }
            set
            {
                iDevice.Device.SetChannel(iDevice.YellowChannel, (byte)ExtensionMap.Map(value, 0, 100, iDevice.YellowRange[0], iDevice.YellowRange[1]));
            }
        }
    }
}
