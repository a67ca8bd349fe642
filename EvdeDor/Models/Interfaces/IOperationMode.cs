/*
 * Exposes a device's operation mode as one readable and settable byte.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface IOperationMode
    {
        public byte OperationMode { get; set; }
    }
}
