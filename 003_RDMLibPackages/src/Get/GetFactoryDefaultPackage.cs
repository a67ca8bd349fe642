using static RDMLib.RDMEnums;

namespace RDMLib.Packages.Get
{
    public class GetFactoryDefaultPackage : ReceivedPackage
    {
        public bool FactoryDefault
        {
            get
            {
                // Reads the second byte, so a one-byte reply throws.
                if (_mb.ParameterData[1] == 1) return true;
                else return false;
            }
        }

        private MessageDataBlock _mb = new MessageDataBlock
        {
            CommandClass = RDM_CommandClass.GET_COMMAND,
            ParameterID = RDM_PID.E120_FACTORY_DEFAULTS,
            ParameterDataLength = 1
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
