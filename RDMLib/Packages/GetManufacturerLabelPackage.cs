/*
 * Requests the manufacturer label, with an empty request payload, and decodes the reply payload as
 * UTF-8 text.
 */
using System.Linq;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class GetManufacturerLabelPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_MANUFACTURER_LABEL };

        /// <summary>
        /// Decodes the entire payload, so a reply with no data gives an empty string.
        /// </summary>
        public string ManufactorLabel => Encoding.UTF8.GetString(_mb.ParameterData.ToArray());

        internal override MessageDataBlock MessageDataBlock => _mb;

        internal GetManufacturerLabelPackage(ulong destination) : base(destination)
        {
        }
        /// <summary>
        /// Uses the reply's block so that ManufactorLabel reads the received bytes.
        /// </summary>
        internal GetManufacturerLabelPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }
    }
}
