/*
 * Requests a device's model description, sending no parameter data, and decodes the reply payload
 * as UTF-8 text.
 */
using System.Linq;
using System.Text;
using System.IO.Ports;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    class GetDeviceModelDescriptionPackage : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.GET_COMMAND, ParameterID = RDM_PID.E120_DEVICE_MODEL_DESCRIPTION };

        /// <summary>
        /// Decodes every payload byte, so an empty payload yields an empty string.
        /// </summary>
        public string ModelDescription => Encoding.UTF8.GetString(_mb.ParameterData.ToArray());

        internal override MessageDataBlock MessageDataBlock => _mb;

        internal GetDeviceModelDescriptionPackage(ulong destination) : base(destination)
        {
           
        }
        /// <summary>
        /// Switches to the reply's block so that ModelDescription reads what the device sent.
        /// </summary>
        internal GetDeviceModelDescriptionPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }
    }
}
