/*
 * Asks for the description of one PID and decodes the fixed-layout reply. Bytes 0 to 1 hold the
 * PID, big-endian, and bytes 2 to 7 are single-byte fields. Bytes 8 to 19 hold the min, max and
 * default values as three big-endian 32-bit numbers, and the ASCII description starts at byte 20.
 * ParameterDescription gathers all of these into a new model object on every access.
 */
using RDMLib.Models;
using static RDMLib.RDMEnums;
using System;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetParameterDescriptionPackage : ReceivedPackage
    {
        /// <summary>
        /// The first two bytes are reversed before reading, so bytes 80 01 give PID 0x8001.
        /// </summary>
        public ushort PIDRequested => BitConverter.ToUInt16(_mb.ParameterData.Take(2).Reverse().ToArray(), 0);
        public byte PDLSize => _mb.ParameterData[2];
        public DataType DataType => (DataType)_mb.ParameterData[3];
        public byte CommandClass => _mb.ParameterData[4];
        public byte Type => _mb.ParameterData[5];
        public byte Unit => _mb.ParameterData[6];
        public byte Prefix => _mb.ParameterData[7];
        /// <summary>
        /// Each 4-byte value is reversed the same way, so bytes 00 00 01 F4 read as 500.
        /// </summary>
        public uint MinValidValue => BitConverter.ToUInt32(_mb.ParameterData.Skip(8).Take(4).Reverse().ToArray(), 0);
        public uint MaxValidValue => BitConverter.ToUInt32(_mb.ParameterData.Skip(12).Take(4).Reverse().ToArray(), 0);
        public uint DefaultValue => BitConverter.ToUInt32(_mb.ParameterData.Skip(16).Take(4).Reverse().ToArray(), 0);
        public string Description => new ASCIIEncoding().GetString(_mb.ParameterData.Skip(20).ToArray());

        public ParameterDescription ParameterDescription => new ParameterDescription { PIDRequested = PIDRequested, PDLSize = PDLSize, DataType = DataType, CommandClass = CommandClass, Type = Type, Unit = Unit, Prefix = Prefix, MinValidValue = MinValidValue, MaxValidValue = MaxValidValue, DefaultValue = DefaultValue, Description = Description };

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.E120_PARAMETER_DESCRIPTION,
            ParameterDataLength = 2
        };
        public GetParameterDescriptionPackage(ulong destination, ushort PIDRequested) : base(destination)
        {
            // The requested PID is reversed on a little-endian host, so 0x8001 is sent as 80 01,
            // matching the order PIDRequested reads back.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(PIDRequested).Reverse());
        }

        internal GetParameterDescriptionPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
