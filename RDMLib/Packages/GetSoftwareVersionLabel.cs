/*
 * Requests the software version label, with no parameter data, and decodes the reply payload as
 * UTF-8 text.
 */
using System.Linq;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class GetSoftwareVersionLabel : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_SOFTWARE_VERSION_LABEL };
        
        /// <summary>
        /// The full payload is decoded, so an empty reply gives an empty string.
        /// </summary>
        public string SoftwareVersion => Encoding.UTF8.GetString(_mb.ParameterData.ToArray());

        internal override MessageDataBlock MessageDataBlock => _mb;

        internal GetSoftwareVersionLabel(ulong destination) : base(destination)
        {
        }
        /// <summary>
        /// Takes the reply's block so that SoftwareVersion decodes the bytes that arrived.
        /// </summary>
        internal GetSoftwareVersionLabel(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }
    }
}
