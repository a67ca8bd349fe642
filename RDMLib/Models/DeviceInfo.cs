/*
 * Plain holder for decoded device information. Device.ReloadDeviceInfo fills it, and Device reads
 * DMXStartAddress to place its channels.
 */
namespace RDMLib.Models
{
    public class DeviceInfo
    {
        public string RDMVersion { get; set; }
        public ushort DeviceModelID { get; set; }
        public ushort ProductCategory { get; set; }
        public uint SoftwareVersionId { get; set; }
        public ushort DMXFootprint { get; set; }
        public ushort DMXPersonality { get; set; }
        /// <summary>
        /// This value is 1-based; Device subtracts one from it to get a zero-based DMX slot.
        /// </summary>
        public ushort DMXStartAddress { get; set; }
        public byte SensorCount { get; set; }

    }
}
