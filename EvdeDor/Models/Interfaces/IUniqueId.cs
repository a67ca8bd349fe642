/*
 * Gives a device's unique ID as an array of strings.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IUniqueId
    {
        public Device Device { get;  }
        public string[] UniqueId { get; }

    }
}
