/*
 * Generic GET for any PID number, sent with empty parameter data. How the reply is read depends on
 * DataType, which the caller sets before reading ParameterStatus because neither constructor
 * assigns it.
 */
using static RDMLib.RDMEnums;
using System;
using System.Linq;
using System.Text;

namespace RDMLib.Packages.Get
{
    public class GetPIDPackage : ReceivedPackage
    {
        private DataType _dataType;
        public DataType DataType { get => _dataType; set => _dataType = value; }

        /// <summary>
        /// Returns a boxed value whose runtime type follows DataType, so the caller must cast it to
        /// match.
        /// </summary>
        public object ParameterStatus
        {
            get
            {
                switch (_dataType)
                {
                    // The whole data list is reversed before the first two bytes are read, which
                    // gives the big-endian value of a 2-byte reply. For example, bytes 01 02 read
                    // as 0x0102, or 258.
                    case DataType.E120_DS_UNSIGNED_WORD:
                        return BitConverter.ToUInt16(_mb.ParameterData.AsEnumerable().Reverse().ToArray(), 0);
                    case DataType.E120_DS_UNSIGNED_BYTE:
                        return _mb.ParameterData[0];
                    case DataType.E120_DS_UNSIGNED_DWORD:
                        return BitConverter.ToUInt32(_mb.ParameterData.AsEnumerable().Reverse().ToArray(), 0);
                    case DataType.E120_DS_ASCII:
                        // Only ParameterDataLength bytes are decoded, not the full list.
                        return Encoding.ASCII.GetString(_mb.ParameterData.ToArray(), 0, _mb.ParameterDataLength);
                    default:
                        // Unhandled data types log a line to the console and return 255 as a byte.
                        Console.WriteLine("Data type not implemented for PID, returning max value of a byte");
                        return (byte)255;
                }
            }
        }

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterDataLength = 0
        };

        public GetPIDPackage(ulong destination, ushort PID) : base(destination)
        {
            _mb.ParameterID = (RDM_PID)PID;
        }
        internal GetPIDPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
