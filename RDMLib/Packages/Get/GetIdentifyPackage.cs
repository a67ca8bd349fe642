/*
 * Asks whether a device's identify mode is active, using a standard payload-free GET, and reads
 * the answer from byte 0 of the reply.
 */
namespace RDMLib.Packages.Get
{
    public class GetIdentifyPackage : ReceivedPackage
    {
        public bool IdentifyActive
        {
            get
            {
                // Only 0x01 yields true; 0x00 and any other value yield false, and an empty reply
                // cannot be read.
                if (_mb.ParameterData[0] == 0x01) { return true; }
                else { return false; }
            }
        }

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.E120_IDENTIFY_DEVICE,
            ParameterDataLength = 00
        };

        public GetIdentifyPackage(ulong destination) : base(destination) { }
        
        internal GetIdentifyPackage(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
