/*
 * Builds a SET request that stores calibration data for a module: module number, date bytes,
 * location and a text tag, sent with the module calibration store PID.
 */
using System;
using System.Text;

namespace RDMLib.Packages.Set
{
    public class SetModuleCalibrationDataPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.SET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_INTERNAL_MODULE_CALIBRATIONDATA_STORE
        };

        public SetModuleCalibrationDataPackage(UInt64 destination, ushort module, byte year, byte month, byte day, ushort location, string tag) : base(destination)
        {
            // module and location use host byte order, so they are low byte first on little-endian
            // hosts.
            _mb.ParameterData.AddRange(BitConverter.GetBytes(module));
            _mb.ParameterData.Add(year);
            _mb.ParameterData.Add(month);
            _mb.ParameterData.Add(day);
            _mb.ParameterData.AddRange(BitConverter.GetBytes(location));
            // ASCII encoding gives one byte per character and turns characters outside 0 to 127
            // into '?'.
            _mb.ParameterData.AddRange(Encoding.ASCII.GetBytes(tag));

            // 7 fixed bytes plus one per tag character: the tag "A1" gives 9. The byte cast wraps
            // totals above 255.
            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;

            _mb.ParameterDataLength = (byte)_mb.ParameterData.Count;
        }

        public SetModuleCalibrationDataPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        

        internal override MessageDataBlock MessageDataBlock
        {
            get
            {
                return _mb;
            }
        }
    }
}
