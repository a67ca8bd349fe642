/*
 * Exposes a device's power limit as one readable and settable byte.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IPowerLimit
    {
        public byte PowerLimit { get; set; }
    }
}
