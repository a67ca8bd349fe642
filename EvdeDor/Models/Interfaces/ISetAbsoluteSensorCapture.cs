/*
 * Sets absolute sensor capture for one channel from a ushort DMX value.
 */
namespace EvdeDor.Models.Interfaces
{
    public interface ISetAbsoluteSensorCapture
    {
        public void SetAbsoluteSensorCapture(ushort channel, ushort dmx);
    }
}
