/*
 * Requests the stored serial number and decodes a reply's bytes as ASCII, treating an all-0xFF
 * payload as having no serial.
 */
using System.Linq;
using System.Text;
using System.IO.Ports;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class GetSerialNumberPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.ELVABEX_INTERNAL_SET_SERIAL, ParameterDataLength = 0 };

        /// <summary>
        /// Decoding uses ParameterDataLength bytes rather than the list count. Any prefix written
        /// by SetSerialNumberPackage is kept in the result.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                // All is also true for an empty list, so an empty payload yields an empty string
                // as well.
                if (_mb.ParameterData.All(p => p == 255))
                    return "";
                else
                    return Encoding.ASCII.GetString(_mb.ParameterData.ToArray(), 0, _mb.ParameterDataLength);
            }
        }

        public GetSerialNumberPackage(ulong destination) : base(destination)
        {
        }
        internal GetSerialNumberPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
