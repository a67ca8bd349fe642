/*
 * Requests an identifier for one board by sending the board number as a single byte, and formats a
 * reply's payload as three dash-separated parts. Byte 0 of the reply is exposed as the board
 * count.
 */
using System;
using System.Linq;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetUniqueIdPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.ELVABEX_INTERNAL_UNIQ_CPUID, ParameterDataLength = 1 };

        public String UniqueId
        {
            get
            {
                // A 14-byte payload holds three 32-bit words at offsets 2, 6 and 10, read in host
                // order and printed as unpadded hex. Any other length is read as three 8-character
                // ASCII runs at offsets 2, 10 and 18, which needs at least 26 bytes.
                if (_mb.ParameterData.Count() == 14)
                    return string.Format("{0:X}-{1:X}-{2:X}", BitConverter.ToUInt32(_mb.ParameterData.ToArray(), 2), BitConverter.ToUInt32(_mb.ParameterData.ToArray(), 6), BitConverter.ToUInt32(_mb.ParameterData.ToArray(), 10));
                else
                    return Encoding.ASCII.GetString(_mb.ParameterData.ToArray(), 2, 8) + "-" + Encoding.ASCII.GetString(_mb.ParameterData.ToArray(), 10, 8) + "-" + Encoding.ASCII.GetString(_mb.ParameterData.ToArray(), 18, 8);
            }
        }

        public int TotalBoards
        {
            get
            {
                return _mb.ParameterData[0];
            }
        }

        public GetUniqueIdPackage(ulong destination, int board) : base(destination)
        {
            // The byte is appended to the empty list, so the payload is exactly this byte. Board
            // numbers above 255 keep only their low 8 bits.
            _mb.ParameterData.Add((byte)board);
        }

        internal GetUniqueIdPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
