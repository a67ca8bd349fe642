/*
 * Builds a GET request for the wireless DMX enable parameter addressed to a destination, or wraps
 * a received reply. The field initializer supplies the request block, and MessageDataBlock exposes
 * whichever block is current.
 */
using static RDMLib.RDMEnums;

namespace RDMLib.Packages.Get
{
    public class GetELVABEXEnabledWirelessDMXPackage : ReceivedPackage
    {
        public bool Status
        {
            get
            {
                // Only bit 0 decides the status; other bits in the byte are ignored.
                if ((_mb.ParameterData[0] & 0x01) == 0x01)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.ELVABEX_ENABLE_WIRELESS_DMX
        };

        public GetELVABEXEnabledWirelessDMXPackage(ulong destination) : base(destination)
        {
        }

        internal GetELVABEXEnabledWirelessDMXPackage(ReceivedPackage p) : base(p)
        {
            // Taking the received block means Status reads the reply's data, and an empty reply
            // makes Status throw.
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
