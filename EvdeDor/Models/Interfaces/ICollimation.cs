/*
 * Gives a device's collimation channel number and a settable double collimation value.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface ICollimation
    {
        public Device Device {get; }
        public ushort CollimationChannel { get; }
        public double Collimation { get; set; }
    }
}
