/*
 * Queries the DMX key lock state with an empty GET and reports it as a flag taken from the first
 * reply byte.
 */
namespace RDMLib.Packages.Get
{
    public class GetDMXKeyLock : ReceivedPackage
    {
        public bool KeyLockStatus
        {
            get
            {
                // Only 0x01 yields true and any other byte yields false; a reply with no data has
                // no byte 0 to read.
                if (_mb.ParameterData[0] == 0x01) { return true; }
                else { return false; }
            }
        }

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DMX_KEY_LOCK,
            ParameterDataLength = 00
        };

        public GetDMXKeyLock(ulong destination) : base(destination) { }
        
        /// <summary>
        /// The reply's block replaces the template, so the getter sees the device's data.
        /// </summary>
        public GetDMXKeyLock(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
