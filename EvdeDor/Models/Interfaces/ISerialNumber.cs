/*
 * Reads or writes a serial number; SerialNumberUpdate returns a bool.
 */
using System.Diagnostics.Eventing.Reader;

namespace EvdeDor.Models.Interfaces
{
    public interface ISerialNumber
    {
        public string SerialNumber { get; set; }
        public bool SerialNumberUpdate();
    }
}
