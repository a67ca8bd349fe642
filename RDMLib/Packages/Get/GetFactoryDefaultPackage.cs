/*
 * Sends a GET for the factory-defaults parameter, or decodes a received reply as a yes/no flag
 * through the reply constructor.
 */
using static RDMLib.RDMEnums;

namespace RDMLib.Packages.Get
{
    public class GetFactoryDefaultPackage : ReceivedPackage
    {
        public bool FactoryDefault
        {
            // Only a byte equal to 1 gives true, while 0 or any other value, such as 2, gives
            // false.
            get
            {
                // The reply is one status byte.
                if (_mb.ParameterData[0] == 1) return true;
                else return false;
            }
        }

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.E120_FACTORY_DEFAULTS
        };

        public GetFactoryDefaultPackage(ulong destination) : base(destination)
        {
        }

        public GetFactoryDefaultPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
