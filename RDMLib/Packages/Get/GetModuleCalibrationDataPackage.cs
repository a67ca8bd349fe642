/*
 * Requests stored calibration data for one module by index. The reply is decoded into the index,
 * three date bytes, an optional location code and an optional text tag. The later fields are read
 * only when the reply is long enough, so shorter replies yield fallback values instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetModuleCalibrationDataPackage : ReceivedPackage
    {
        /// <summary>
        /// The index is read in host order without reversal, matching how the constructor encodes
        /// moduleIndex.
        /// </summary>
        public UInt16 ModuleIndex => BitConverter.ToUInt16(MessageDataBlock.ParameterData.ToArray(), 0);
        /// <summary>
        /// Year, month and day are single raw bytes at offsets 2 to 4, so the reply needs at least
        /// five bytes for these reads.
        /// </summary>
        public byte Year => _mb.ParameterData[2];
        public byte Month => _mb.ParameterData[3];
        public byte Day => _mb.ParameterData[4];
        public UInt16 LocationCode
        {
            get 
            {
                // A reply of six bytes or fewer has no location (bytes 5 and 6), and 65535 is
                // returned in its place.
                if (MessageDataBlock.ParameterData.Count <= 6) { return 65535; }
                else { return BitConverter.ToUInt16(MessageDataBlock.ParameterData.ToArray(), 5); }
            }
        }
        public String Tag 
        { 
            get 
            {
                // A count of 7 or less means there are no bytes after the location field, so the
                // tag is empty; otherwise every byte from offset 7 to the end is decoded as UTF-8
                // text.
                if (MessageDataBlock.ParameterData.Count <= 7) { return ""; }
                else { return Encoding.UTF8.GetString(_mb.ParameterData.Skip(7).ToArray()); }
            }
        }
        
        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_MODULE_CALIBRATIONDATA_STORE,
            ParameterDataLength = 2
        };

        /// <summary>
        /// BitConverter.GetBytes writes in host order, so index 5 is sent as 0x05 0x00 on a
        /// little-endian host; the two bytes match the template's length of 2.
        /// </summary>
        public GetModuleCalibrationDataPackage(ulong destination, UInt16 moduleIndex) : base(destination) { _mb.ParameterData.AddRange(BitConverter.GetBytes(moduleIndex)); }
        
        internal GetModuleCalibrationDataPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
