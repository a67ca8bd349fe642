/*
 * Requests a device's label and decodes the reply payload as UTF-8 text. The request itself
 * carries no parameter data.
 */
using System.Linq;
using System.Text;
using System.IO.Ports;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class GetDeviceLabelPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_DEVICE_LABEL };

        /// <summary>
        /// Decodes the whole payload, so an empty payload gives an empty string.
        /// </summary>
        public string DeviceLabel => Encoding.UTF8.GetString(_mb.ParameterData.ToArray());

        internal override MessageDataBlock MessageDataBlock => _mb;

        internal GetDeviceLabelPackage(ulong destination) : base(destination)
        {
        }
        /// <summary>
        /// Takes over the reply's block so that DeviceLabel reads the received bytes.
        /// </summary>
        internal GetDeviceLabelPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }


    }
}
