/*
 * Sends a payload-free GET for the debug personality. For a received reply, byte 0 is exposed as
 * the active personality and byte 1 as the personality count.
 */
namespace RDMLib.Packages.Get
{
    public class GetDebugMode : ReceivedPackage
    {
        public byte Personality => _mb.ParameterData[0];
        /// <summary>
        /// Reading both properties needs a reply of at least two bytes.
        /// </summary>
        public byte TotalPersonalities => _mb.ParameterData[1];

        MessageDataBlock _mb = new MessageDataBlock()
        {
            CommandClass = RDMEnums.RDM_CommandClass.GET_COMMAND,
            ParameterID = RDMEnums.RDM_PID.ELVABEX_DEBUG_PERSONALITY,
            ParameterDataLength = 00
        };

        public GetDebugMode(ulong destination) : base(destination) { }
        
        internal GetDebugMode(ReceivedPackage p) : base(p)
        {
            _mb = p.MessageDataBlock;
        }

        internal override MessageDataBlock MessageDataBlock => _mb;
    }
}
