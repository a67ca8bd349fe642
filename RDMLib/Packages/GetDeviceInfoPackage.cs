/*
 * Requests a device's info record and, once built from a reply, reads the record's fields at fixed
 * offsets in the payload. Multi-byte fields are big-endian on the wire, so each slice is reversed
 * before BitConverter reads it, which assumes a little-endian host. DeviceInfo gathers these
 * readers into one model object but leaves out TotalPersonalities and SubDeviceCount.
 */
using RDMLib.Models;
using System;
using System.Linq;
using static RDMLib.RDMEnums;
using System.IO.Ports;

namespace RDMLib.Packages
{
    public class GetDeviceInfoPackage : ReceivedPackage
    {
        /// <summary>
        /// Offsets: 0 is the version, 2 the model, 4 the category, 6 the four-byte software
        /// version, 10 the footprint, 12 the personality, 13 the personality count, 14 the start
        /// address, 16 the sub-device count and 18 the sensor count. A payload shorter than 19
        /// bytes makes the later readers throw.
        /// </summary>
        public UInt16 RDMVersion => BitConverter.ToUInt16(_mb.ParameterData.Take(2).Reverse().ToArray(), 0);
        public UInt16 DeviceModelID => BitConverter.ToUInt16(_mb.ParameterData.Skip(2).Take(2).Reverse().ToArray(), 0);
        public UInt16 ProductCategory => BitConverter.ToUInt16(_mb.ParameterData.Skip(4).Take(2).Reverse().ToArray(), 0);
        public UInt32 SoftwareVersionId => BitConverter.ToUInt32(_mb.ParameterData.Skip(6).Take(4).Reverse().ToArray(), 0);
        public UInt16 DMXFootprint => BitConverter.ToUInt16(_mb.ParameterData.Skip(10).Take(2).Reverse().ToArray(), 0);
        public byte DMXPersonality => _mb.ParameterData.Skip(12).First();
        public byte TotalPersonalities => _mb.ParameterData.Skip(13).First();
        public UInt16 DMXStartAddress => BitConverter.ToUInt16(_mb.ParameterData.Skip(14).Take(2).Reverse().ToArray(), 0);
        public UInt16 SubDeviceCount => BitConverter.ToUInt16(_mb.ParameterData.Skip(16).Take(2).Reverse().ToArray(), 0);
        public byte SensorCount => _mb.ParameterData[18];

        /// <summary>
        /// Builds a fresh snapshot on each read. The version word's high byte is the major
        /// version, so 0x0100 is formatted as "1.0".
        /// </summary>
        public DeviceInfo DeviceInfo => new DeviceInfo()
        {
            RDMVersion = string.Format("{0}.{1}",BitConverter.GetBytes(RDMVersion)[1],BitConverter.GetBytes(RDMVersion)[0]),
            DeviceModelID = this.DeviceModelID,
            ProductCategory = this.ProductCategory,
            SoftwareVersionId = this.SoftwareVersionId,
            DMXFootprint = this.DMXFootprint,
            DMXPersonality = this.DMXPersonality,
            DMXStartAddress = this.DMXStartAddress,
            SensorCount = SensorCount
        };

        internal override MessageDataBlock MessageDataBlock { get { return _mb; } }

        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_DEVICE_INFO };

        public GetDeviceInfoPackage(ulong destination) : base(destination) { }

        /// <summary>
        /// Adopts the reply's block by reference, so the readers above decode the device's answer
        /// rather than the empty request block.
        /// </summary>
        internal GetDeviceInfoPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }



    }
}
