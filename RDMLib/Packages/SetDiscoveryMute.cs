/*
 * Describes a discovery mute exchange: built from a destination, it sends the request template,
 * and built from a received package, it adopts the reply's block instead.
 */
using System.Linq;
using System.Text;
using static RDMLib.RDMEnums;

namespace RDMLib.Packages
{
    public class SetDiscoveryMute : ReceivedPackage
    {
        private MessageDataBlock _mb = new MessageDataBlock() { CommandClass = RDM_CommandClass.DISCOVERY_COMMAND, ParameterID = RDM_PID.E120_DISC_MUTE };

        /// <summary>
        /// Decodes the reply payload as UTF-8.
        /// </summary>
        public string SoftwareVersion => Encoding.UTF8.GetString(_mb.ParameterData.ToArray());

        public SetDiscoveryMute(ulong destination) : base(destination)
        {
        }
        internal SetDiscoveryMute(ReceivedPackage p) : base(p)
        {
            // Replacing the template means MessageDataBlock and SoftwareVersion then read the
            // reply's payload.
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
