/*
 * Exposes a device's collimation DMX channel as a 0–100 value: the getter maps the stored byte
 * from 0–255 to 0–100, and the setter maps back and casts to byte.
 */
using ELVABEXModels.Extensions;
using EvdeDor.Models.Interfaces;

namespace EvdeDor.Models
{
    internal class Collimation
    {

        private ICollimation device;

        public Collimation(ICollimation dev)
        {
            device = dev;

        }
        public double CollimationValue
        {
            get
            {
                return ((double)device.Device.GetChannel(device.CollimationChannel)).Map(0, 255, 0, 100);
            }
            set
            {
                byte val = (byte)value.Map(0, 100, 0, 255);
                device.Device.SetChannel(device.CollimationChannel, val);
            }
        }

    }
}
